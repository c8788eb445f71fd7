/*
 * Inspector-serialized achievement definition whose points and reward can be overwritten by server
 * data.
 */
using UnityEngine;

[System.Serializable]
public class AchievementPreset
{
    public int collectionId;
    public int achievementId;

    public string nameTK = string.Empty;
    public string detailTK = string.Empty;
    public string textureMainSpriteName;
    public string textureSubSpriteName;
    public string textureMarkSpriteName;

    public int points = 0;
    public int requirement = 0;
    public AchievementRewardType rewardType = AchievementRewardType.COINS;
    public int rewardTypeId = -1;
    public int rewardValue = 0;

    /// <summary>
    /// Builds a new Data.Reward on every read, so changes to rewardTypeId or rewardValue show up at
    /// once.
    /// </summary>
    public Data.Reward reward
    {
        get
        {
            return new Data.Reward(this.rewardTypeId, this.rewardValue);
        }
    }

    public void UpdateDataFromServer(ApiJson.DatabaseApi.AchievementData achievementData)
    {
        // Server rows for other achievements are ignored, so a caller can hand over any row
        // without checking it first.
        if (this.achievementId != achievementData.achievementId)
        {
            return;
        }
        this.points = achievementData.points;
        this.rewardTypeId = achievementData.rewardType;
        this.rewardValue = achievementData.rewardValue;
    }
}
