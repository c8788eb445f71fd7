/// <summary>
/// Speeds its owner up for the level's duration (value2).
/// </summary>
public class SpeedUpBoots_GI : GameplayItemBase
{
    public override void _OnFire()
    {
        owner.characterData.itemBoots.ExtendTime(itemData.currentLevelSetting.value2, true);
        owner.playerControl.visableObjectControl.PlayEffect_SpeedUpBootsActive(itemData);
        Destroy(gameObject);
    }
}
