using UnityEngine;

/// <summary>
/// The large icon in the middle of a dialog, with no parent until the dialog takes it.
/// </summary>
public class DialogPresetIcon : UIComponent
{
    public Transform iconJoint_T;

    public static DialogPresetIcon Create()
    {
        return PrefabLoader.Load<DialogPresetIcon>(PrefabID.DialogPresetIcon_Prefab);
    }

    public DialogPresetIcon SetupRewardIcon(Data.Reward reward)
    {
        RewardIcon.Create(iconJoint_T).Setup(reward);
        return this;
    }
}
