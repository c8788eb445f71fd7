using System.Collections.Generic;

namespace Data
{
    /// <summary>
    /// Every talent of the presets, at the level that a player learnt it to; none is learnt at
    /// first.
    /// </summary>
    public class UserTalentManager
    {
        public Dictionary<int, TalentData> talentDataDict = new Dictionary<int, TalentData>();

        public UserTalentManager()
        {
            foreach (TalentPreset talentPreset in RSProductionData.Get().talentPresets)
            {
                talentDataDict[talentPreset.id] = new TalentData(talentPreset, 0);
            }
        }
    }
}
