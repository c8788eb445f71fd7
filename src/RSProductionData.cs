/*
 * Single shared store of all game presets. Get loads the RunningStrikeProductionData asset from
 * Resources on first use and runs Init. Init turns the designer-filled arrays into lookup
 * dictionaries and fills translationDict for the player's current language. Clear empties the
 * dictionaries and drops the cached instance, so the next Get loads and indexes everything again.
 * UpdateTranslationData patches single entries with text from the server.
 */
using UnityEngine;
using System.Collections.Generic;
using MiniJSON;

public class RSProductionData : ScriptableObject
{

    /// <summary>
    /// Cached instance; set by Get and reset to null by Clear.
    /// </summary>
    public static RSProductionData _pData;

    public SectionPreset[] sectionPresets;
    public PatternThemePreset[] patternThemePresets;
    public CharacterSettingPreset[] characterSettingPresets;
    public TranslationData translationData;
    public ItemPreset[] itemPresets;
    public TalentPreset[] talentPresets;
    public EmotionPreset[] emotionPresets;
    public SkillPreset[] skillPresets;
    public AchievementCollectionPreset[] achievementCollectionPresets;
    public AchievementPreset[] achievementPresets;
    public FairyPreset[] fairyPresets;
    public ViewSetting[] viewSettings;
    public JewelPreset[] jewelPresets;

    public GameTips gameTips;
    public ConfigData configData;

    public int buildVersion;

    /// <summary>
    /// These dictionaries are filled only by Init and are empty until it runs; read them through
    /// Get, which makes sure Init has run.
    /// </summary>
    public Dictionary<StageSectionId, SectionPreset> sectionPresetDict = new Dictionary<StageSectionId, SectionPreset>();
    public Dictionary<string, PatternThemePreset> patternThemePresetDict = new Dictionary<string, PatternThemePreset>();
    /// <summary>
    /// Maps each stage pattern to the idHash values of its themes, in the order they appear in
    /// patternThemePresets.
    /// </summary>
    public Dictionary<StagePatternId, List<string>> patternThemeMapDict = new Dictionary<StagePatternId, List<string>>();
    public Dictionary<CharacterId, CharacterSettingPreset> characterSettingPresetDict = new Dictionary<CharacterId, CharacterSettingPreset>();
    public Dictionary<CharacterId, SkillPreset> skillPresetDict = new Dictionary<CharacterId, SkillPreset>();
    public Dictionary<string, string> translationDict = new Dictionary<string, string>();
    public Dictionary<int, ItemPreset> itemPresetDict = new Dictionary<int, ItemPreset>();
    public Dictionary<int, TalentPreset> talentPresetDict = new Dictionary<int, TalentPreset>();
    public Dictionary<int, EmotionPreset> emotionPresetDict = new Dictionary<int, EmotionPreset>();
    public Dictionary<int, AchievementCollectionPreset> achievementCollectionPresetDict = new Dictionary<int, AchievementCollectionPreset>();
    public Dictionary<int, AchievementPreset> achievementPresetDict = new Dictionary<int, AchievementPreset>();
    public Dictionary<int, FairyPreset> fairyPresetDict = new Dictionary<int, FairyPreset>();
    public Dictionary<int, JewelPreset> jewelPresetDict = new Dictionary<int, JewelPreset>();
    public Dictionary<ViewIndex, ViewSetting> viewSettingDict = new Dictionary<ViewIndex, ViewSetting>();

    public string apiServerAddress = string.Empty;
    public string photonServerAddress = string.Empty;

    /// <summary>
    /// Init runs only when the cache is empty, so repeated calls reuse the same dictionaries. If
    /// the asset is missing, Load returns null and the Init call throws.
    /// </summary>
    public static RSProductionData Get()
    {
        if (_pData == null)
        {
            _pData = Resources.Load<RSProductionData>("RunningStrikeProductionData");
            _pData.Init();
        }
        return _pData;
    }
    /// <summary>
    /// Requires a loaded instance, because _pData is used without a null check. The dictionaries
    /// are replaced before the cache is cleared because Init only adds. If a later Load returns
    /// this same asset object, Init then starts on empty dictionaries and does not throw on
    /// duplicate keys.
    /// </summary>
    public static void Clear()
    {
        _pData.sectionPresetDict = new Dictionary<StageSectionId, SectionPreset>();
        _pData.patternThemePresetDict = new Dictionary<string, PatternThemePreset>();
        _pData.patternThemeMapDict = new Dictionary<StagePatternId, List<string>>();
        _pData.characterSettingPresetDict = new Dictionary<CharacterId, CharacterSettingPreset>();
        _pData.skillPresetDict = new Dictionary<CharacterId, SkillPreset>();
        _pData.translationDict = new Dictionary<string, string>();
        _pData.itemPresetDict = new Dictionary<int, ItemPreset>();
        _pData.talentPresetDict = new Dictionary<int, TalentPreset>();
        _pData.emotionPresetDict = new Dictionary<int, EmotionPreset>();
        _pData.achievementCollectionPresetDict = new Dictionary<int, AchievementCollectionPreset>();
        _pData.achievementPresetDict = new Dictionary<int, AchievementPreset>();
        _pData.fairyPresetDict = new Dictionary<int, FairyPreset>();
        _pData.jewelPresetDict = new Dictionary<int, JewelPreset>();

        _pData = null;
    }

    /// <summary>
    /// Most arrays go in with Add, which throws ArgumentException on a duplicate key and stops
    /// indexing partway. Achievement presets and view settings check ContainsKey first, so for them
    /// the first entry wins and later duplicates are skipped.
    /// </summary>
    void Init()
    {

        foreach (var sectionPreset in sectionPresets)
        {
            sectionPresetDict.Add(sectionPreset.stageSectionId, sectionPreset);
        }
        foreach (var patternThemePreset in patternThemePresets)
        {
            // Every theme is listed under its parent pattern, so one pattern can map to many
            // themes.
            patternThemePresetDict.Add(patternThemePreset.idHash, patternThemePreset);

            if (!patternThemeMapDict.ContainsKey(patternThemePreset.parentPattern))
            {
                patternThemeMapDict.Add(patternThemePreset.parentPattern, new List<string>());
            }
            // The list for a pattern is made when its first theme is seen.
            patternThemeMapDict[patternThemePreset.parentPattern].Add(patternThemePreset.idHash);
        }
        foreach (var characterSettingPreset in characterSettingPresets)
        {
            characterSettingPresetDict.Add(characterSettingPreset.characterId, characterSettingPreset);
        }
        foreach (var skillPreset in skillPresets)
        {
            skillPresetDict.Add(skillPreset.characterId, skillPreset);
        }
        foreach (var itemPreset in itemPresets)
        {
            itemPresetDict.Add(itemPreset.id, itemPreset);
        }
        foreach (var talentPreset in talentPresets)
        {
            talentPresetDict.Add(talentPreset.id, talentPreset);
        }
        foreach (var emotionPreset in emotionPresets)
        {
            emotionPresetDict.Add(emotionPreset.id, emotionPreset);
        }
        foreach (var achievementCollectionPreset in achievementCollectionPresets)
        {
            achievementCollectionPresetDict.Add(achievementCollectionPreset.achievementCollectionId, achievementCollectionPreset);
        }
        foreach (var achievementPreset in achievementPresets)
        {
            if (!achievementPresetDict.ContainsKey(achievementPreset.achievementId))
            {
                achievementPresetDict.Add(achievementPreset.achievementId, achievementPreset);
            }
        }
        foreach (var fairyPreset in fairyPresets)
        {
            fairyPresetDict.Add(fairyPreset.fairyId, fairyPreset);
        }
        foreach (var jewelPreset in jewelPresets)
        {
            jewelPresetDict.Add(jewelPreset.id, jewelPreset);
        }
        foreach (var viewSetting in viewSettings)
        {
            if (!viewSettingDict.ContainsKey(viewSetting.viewIndex))
            {
                viewSettingDict.Add(viewSetting.viewIndex, viewSetting);
            }
        }

        // The language is read once here, so changing it has no effect until Clear and Get rebuild
        // the dictionary. ZHTW uses the ZHTW values; EN and any other language use the English
        // values.
        switch (PPs.baseData.playerSetting_Language)
        {
            case LanguageId.ZHTW:
                // The value arrays are indexed by key position, so each must be at least as long
                // as translationKeys, and keys must be unique.
                for (int i = 0; i < translationData.translationKeys.Length; i++)
                {
                    translationDict.Add(translationData.translationKeys[i], translationData.translationValues_ZHTW[i]);
                }
                break;
            case LanguageId.EN:
            default:
                for (int i = 0; i < translationData.translationKeys.Length; i++)
                {
                    translationDict.Add(translationData.translationKeys[i], translationData.translationValues_EN[i]);
                }
                break;
        }
    }

    /// <summary>
    /// Works as an upsert: any existing entry is removed first, so Add cannot throw. Only the text
    /// for the current language is stored.
    /// </summary>
    public void UpdateTranslationData(ApiJson.DatabaseApi.TranslationData translationJson)
    {
        if (translationDict.ContainsKey(translationJson.translationKey))
        {
            translationDict.Remove(translationJson.translationKey);
        }

        switch (PPs.baseData.playerSetting_Language)
        {
            case LanguageId.ZHTW:
                translationDict.Add(translationJson.translationKey, translationJson.zh);
                break;
            case LanguageId.EN:
            default:
                translationDict.Add(translationJson.translationKey, translationJson.en);
                break;
        }
    }
}
