using Data;

/// <summary>
/// Kapu's skill: speeds Kapu up and slows every other racer, for the skill's value3 seconds.
/// </summary>
public class Kapu_GS : GameplaySkillBase
{
    public override void _OnFire()
    {
        float duration = playerSkillData.currentSkillPreset.value3;
        owner.characterData.kapuSpeedUp.ExtendTime(duration, true);
        foreach (Player player in match.players)
        {
            if (player != owner)
            {
                player.characterData.kapuSpeedDown.ExtendTime(duration, true);
            }
        }
        Destroy(gameObject);
    }
}
