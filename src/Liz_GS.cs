/// <summary>
/// Liz's skill: raises her shield for the skill's value1 seconds.
/// </summary>
public class Liz_GS : GameplaySkillBase
{
    public override void _OnFire()
    {
        owner.characterData.lizShield.ExtendTime(playerSkillData.currentSkillPreset.value1, true);
        Destroy(gameObject);
    }
}
