/*
 * A character's outlook and level. Settings are looked up by characterId in RSProductionData on
 * every access, so the values always come from the current presets. Each lookup throws
 * KeyNotFoundException when no preset exists for that id.
 */
namespace Data
{
    public class Character
    {
        public CharacterId characterId;
        public OutlookSet outlookSet;
        public int level = 1;

        public Character(OutlookSet outlookSet)
        {
            this.characterId = outlookSet.characterId;
            this.outlookSet = outlookSet;
        }

        CharacterSettingPreset preset
        {
            get { return RSProductionData.Get().characterSettingPresetDict[characterId]; }
        }

        public CharacterSettingPreset.LevelSetting levelSetting
        {
            // level is 1-based, so level 1 reads levelSettings[0]. A level of 0 or above the
            // number of settings throws.
            get { return preset.levelSettings[level - 1]; }
        }

        public int maxMp
        {
            get { return preset.characterMpMax; }
        }

        public SkillPreset skillPreset
        {
            get { return RSProductionData.Get().skillPresetDict[characterId]; }
        }
    }
}
