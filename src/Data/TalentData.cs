namespace Data
{
    /// <summary>
    /// A talent at the level that a player learnt it to; level 0 is not learnt.
    /// </summary>
    public class TalentData
    {
        public readonly TalentPreset talentPreset;
        public int level;

        public TalentData(TalentPreset talentPreset, int level)
        {
            this.talentPreset = talentPreset;
            this.level = level;
        }

        public bool isLearnt
        {
            get { return level > 0; }
        }

        public TalentPreset.LevelSetting currentLevelSetting
        {
            get { return talentPreset.levelSettings[level - 1]; }
        }
    }
}
