using Data;

/// <summary>
/// An event of a racer that the match hands on: the item or skill that it fired or was hit by.
/// </summary>
public class EventPackage
{
    public Player player;
    public EventPackageType type;
    public PlayerItemData playerItemData;
    public PlayerSkillData playerSkillData;

    public EventPackage(Player player, EventPackageType type)
    {
        this.player = player;
        this.type = type;
    }
}
