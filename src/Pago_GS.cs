using Data;

/// <summary>
/// Pago's skill: speeds Pago up for the skill's value3 seconds, and his axe reaches the racers
/// within its range ahead.
/// </summary>
public class Pago_GS : GameplaySkillBase
{
    public float range = 10f;

    public override void _OnFire()
    {
        owner.characterData.pagoSpeedUp.ExtendTime(playerSkillData.currentSkillPreset.value3, true);
        foreach (Player player in owner.playerControl.physicsControl.PlayersWithin(0f, range))
        {
            Game.GetActivity().playgroundControl.gameplayItemController.OnPlayerHitBySkill(player, playerSkillData);
        }
        Destroy(gameObject);
    }
}
