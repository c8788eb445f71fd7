public enum SfxIds
{
    UI_UNBOX
}
