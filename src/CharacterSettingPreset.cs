/*
 * Inspector-serialized per-character settings, stored by characterId in RSProductionData.
 * Designers fill in the stats for each level, the scales and the sprite names. Price, default
 * outfit ids and availability have private setters and are set only from server data through
 * UpdateDataFromServer.
 */
using UnityEngine;

[System.Serializable]
public class CharacterSettingPreset
{
    [System.Serializable]
    public class LevelSetting
    {
        public float startSpeed;
        public float maxSpeed;
        public float acceleration;
        public float power;
        public float endurance;

        public int upgradePrice;
    }


    public CharacterId characterId;
    public string nameTK;
    public string titleTK;
    public string storyTK;
    public string introductionTK;

    public int bodyType = 1;
    public int[] outlookTrial01 = new int[2];
    public int[] outlookTrial02 = new int[2];
    public int[] outlookTrial03 = new int[2];
    public int[] outlookTrial04 = new int[2];

    /// <summary>
    /// Fifteen slots by default; each holds the stats and upgrade price for one level.
    /// </summary>
    public LevelSetting[] levelSettings = new LevelSetting[15];

    public float interfaceScale;
    public float playgroundScale;
    public int characterMpMax;

    public Texture2D avatarIconTexture;
    public string miniMapAvatarSpriteName;
    public string homeInterfaceIconSpriteName;
    public string shopCharacterSpriteName;
    public string portraitSpriteName;
    public string uiIconSpriteName;

    public int price { get; private set; }
    public int defaultUpperId { get; private set; }
    public int defaultLowerId { get; private set; }
    public bool isAvailable { get; private set; }

    /// <summary>
    /// Overwrites all four server-driven values at once, with no id check, so the caller must pass
    /// the row for this character.
    /// </summary>
    public void UpdateDataFromServer(ApiJson.DatabaseApi.CharacterData characterData)
    {
        this.price = characterData.price;
        this.defaultUpperId = characterData.defaultUpperId;
        this.defaultLowerId = characterData.defaultLowerId;
        this.isAvailable = characterData.isAvailable;
    }

}
