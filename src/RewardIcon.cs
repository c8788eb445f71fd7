using UnityEngine;

/// <summary>
/// The icon of a reward's kind: coins or diamonds.
/// </summary>
public class RewardIcon : UIComponent
{
    public tk2dSprite iconSprite;

    public static RewardIcon Create(Transform parent)
    {
        return PrefabLoader.Load<RewardIcon>(PrefabID.RewardIcon_Prefab, parent);
    }

    public int drawOrder
    {
        set { spritesDrawOrder = value; }
    }

    public void Setup(Data.Reward reward)
    {
        iconSprite.SetSprite((AchievementRewardType)reward.rewardTypeId == AchievementRewardType.DIAMONDS ? "UI_DiamondSmall" : "UI_CoinSmall");
    }
}
