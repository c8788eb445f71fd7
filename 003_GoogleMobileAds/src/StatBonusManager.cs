using Data;

/// <summary>
/// A racer's stat bonuses from the talents that it learnt. Each bonus comes from the talent whose
/// id is the bonus type's value. The MP bonus multiplies, so it starts at 1; the others add.
/// </summary>
public static class StatBonusManager
{
    public enum Type
    {
        CHARACTER_BONUS_STARTSPEED = 1,
        CHARACTER_BONUS_ACCELERATION = 2,
        CHARACTER_BONUS_MAXSPEED = 3,
        CHARACTER_BONUS_JUMP_FORCE = 4,
        CHARACTER_BONUS_POWER = 5,
        CHARACTER_BONUS_ENDURANCE = 6,
        CHARACTER_BONUS_TRAP_IMMUNITY = 8,
        MP_FROM_COINS = 9
    }

    public static float GetStateBouns(Type type, Player player)
    {
        float bonus = type == Type.MP_FROM_COINS ? 1f : 0f;
        TalentData talentData;
        if (player.userTalentManager.talentDataDict.TryGetValue((int)type, out talentData) && talentData.isLearnt)
        {
            bonus += talentData.currentLevelSetting.value1;
        }
        return bonus;
    }
}
