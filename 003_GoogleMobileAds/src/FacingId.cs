public enum FacingId
{
}
