/// <summary>
/// Facing directions; it declares no members.
/// </summary>
public enum FacingId
{
}
