/// <summary>
/// What a racer's event tells the match: an item or a skill fired, or a hit by one.
/// </summary>
public enum EventPackageType
{
    ITEM_FIRE,
    CHARACTER_SKILL,
    ONHIT_ITEM,
    ONHIT_SKILL
}
