namespace Data
{
    using UnityEngine;

    /// <summary>
    /// An amount of one kind of reward; rewardTypeId is an AchievementRewardType.
    /// </summary>
    public class Reward
    {
        public int rewardId;
        public int rewardTypeId;
        public int rewardValue1;

        public Reward(int rewardTypeId, int rewardValue)
        {
            this.rewardTypeId = rewardTypeId;
            this.rewardValue1 = rewardValue;
        }

        public Reward(ApiJson.GameApi.Reward rewardJson)
            : this(rewardJson.rewardTypeId, rewardJson.rewardValue1)
        {
            this.rewardId = rewardJson.rewardId;
        }

        /// <summary>
        /// The amount and its kind, as "200 Coins".
        /// </summary>
        public string generalRewardName
        {
            get { return Translate.T("reward.name." + rewardTypeId, "@num", Common.NumberText(rewardValue1)); }
        }

        public string dialogTitle
        {
            get { return "@dialog.reward.success.title"; }
        }

        public string dialogDescription
        {
            get { return Translate.T("dialog.reward.success.description", "@name", generalRewardName); }
        }

        /// <summary>
        /// A new icon on each call, so each dialog gets its own.
        /// </summary>
        public GameObject GetDialogObject()
        {
            return DialogPresetIcon.Create().SetupRewardIcon(this).gameObject;
        }
    }
}
