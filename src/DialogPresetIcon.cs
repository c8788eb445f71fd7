using UnityEngine;

/// <summary>
/// A ready-made picture for the middle of a dialog, with no parent until the dialog takes it.
/// </summary>
public class DialogPresetIcon : UIComponent
{
    public Transform iconJoint_T;
    public tk2dSprite iconSprite;

    public static DialogPresetIcon Create()
    {
        return PrefabLoader.Load<DialogPresetIcon>(PrefabID.DialogPresetIcon_Prefab);
    }

    public DialogPresetIcon SetupRewardIcon(Data.Reward reward)
    {
        RewardIcon.Create(iconJoint_T).Setup(reward);
        return this;
    }

    /// <summary>
    /// One egg or a pile of them, with the count beside.
    /// </summary>
    public DialogPresetIcon SetupEggsIcon(bool isQualityEgg, int eggCount)
    {
        iconSprite.SetSprite((isQualityEgg ? "ShopQualityEgg" : "ShopEgg") + (eggCount > 1 ? "s" : string.Empty));
        Label countLabel = AddLabel(transform);
        countLabel.SetText(Translate.T("ui.fairy.eggsCounter.description", "@num", Common.NumberText(eggCount)))
            .SetSize(8)
            .SetColor(Common.HexToColor("#645645"))
            .SetTextAnchor(TextAnchor.MiddleLeft)
            .Commit();
        countLabel.localX = 70;
        return this;
    }
}
