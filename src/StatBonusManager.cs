using Data;

/// <summary>
/// A racer's stat bonuses from the talents that it learnt, and from the extra stats that it gained
/// in the race. Each talent bonus comes from the talent whose id is the bonus type's value. The MP
/// bonus multiplies, so it starts at 1; the others add.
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

        CharacterData.ExtraStat extraStat = player.characterData.extraStat;
        switch (type)
        {
            case Type.CHARACTER_BONUS_STARTSPEED: return bonus + extraStat.startingSpeed;
            case Type.CHARACTER_BONUS_ACCELERATION: return bonus + extraStat.acceleration;
            case Type.CHARACTER_BONUS_MAXSPEED: return bonus + extraStat.maxSpeed;
            case Type.CHARACTER_BONUS_POWER: return bonus + extraStat.power;
            case Type.CHARACTER_BONUS_ENDURANCE: return bonus + extraStat.endurance;
        }
        return bonus;
    }
}
