public enum ViewIndex
{
    EMPTY,
    LANDING,
    HOME,
    REGISTER_SELECTCHARACTER
}
