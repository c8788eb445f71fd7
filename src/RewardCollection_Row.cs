/*
 * Shows one reward as a row with a name label and a reward icon. Both children are created on
 * first access, so Setup and drawOrder work in either order, and drawOrder keeps them five above
 * the row's own sprites.
 */
using UnityEngine;


using GameModeIds = StageSetting.GameModeIds;

public class RewardCollection_Row : UIComponent {

	public Transform labelJoint_T;
	private Label _label;
	private Label label {
		get {
			if (_label == null) { _label = AddLabel(labelJoint_T).SetSize(5).SetTextAnchor(TextAnchor.MiddleCenter).SetColor(mainColor).SetBold(true); }
			return _label;
		}
	}
	private Color mainColor = Common.HexToColor("#645645");

	public Transform rewardIconJoint_T;
	private RewardIcon _rewardIcon;
	private RewardIcon rewardIcon {
		get {
			if (_rewardIcon == null) { _rewardIcon = RewardIcon.Create(rewardIconJoint_T); }
			return _rewardIcon;
		}
	}
	public int drawOrder {
		set {
			spritesDrawOrder = value;
			label.drawOrder = value + 5;
			rewardIcon.drawOrder = value + 5;
		}
	}
	public void Setup(Data.Reward reward) {
		
		label.SetText(reward.generalRewardName).Commit();
		rewardIcon.Setup(reward);

	}
}
