/*
 * Shows the selected fairy's model on a platform the user can spin by dragging. Refresh swaps
 * models only when the fairy id changes or a refresh is forced; RemoveCurrent shrinks and destroys
 * the old model while the new one is created under the rotation joint and grown from zero scale
 * over 0.25 seconds.
 */
using UnityEngine;
using Data;

public class Fairy_FairyPlatformController : UIComponent
{
    //Defined in Inspector
    public Transform manualRotationJoint_T;
    public Transform levelUpRoot_T;

    FairyModelController fairyModelController;

    /// <summary>
    /// -1 means no model, so the next non-null Refresh always rebuilds.
    /// </summary>
    int currentId = -1;
    public void Refresh(Data.Fairy fairyData, bool forceRefresh = false)
    {
        if (fairyData == null)
        {
            currentId = -1;
            RemoveCurrent(() =>
            {
            });
        }
        else
        {
            if (currentId == fairyData.fairyId && !forceRefresh)
            {
                return;
            }
            currentId = fairyData.fairyId;
            RemoveCurrent(() =>
            {
                fairyModelController = Common.InstantiateAt<FairyModelController>(fairyData.modelPrefab, manualRotationJoint_T);
                fairyModelController.Setup(fairyData.fairyId);
                fairyModelController.SetupLvEffect(true);

                fairyModelController.transform.localScale = new Vector3(0f, 0f, 0f);
                Common.iTweenChange(fairyModelController.gameObject, 0.25f, offset =>
                {
                    float scaleFactor = Easing.EaseInCubic(0f, 1f, offset);
                    fairyModelController.transform.localScale = new Vector3(scaleFactor, scaleFactor, scaleFactor);
                }, null);
            });            
        }
    }

    static System.Action afk;
    void RemoveCurrent(System.Action onComplete)
    {
        if (fairyModelController == null)
        {
            onComplete();
        }
        else
        {
            GameObject _currentModel = fairyModelController.gameObject;
            // Cleared before the shrink so the callback can assign a new model; after this the old
            // object is held only by the local.
            fairyModelController = null;
            iTween.Stop(_currentModel);
            Common.iTweenChange(_currentModel, 0.15f, offset =>
            {
                float scaleFactor = Easing.EaseOutCubic(1f, 0f, offset);
                _currentModel.transform.localScale = new Vector3(scaleFactor, scaleFactor, scaleFactor);
            }, () =>
            {
                DestroyObject(_currentModel);
            });            
            // Called at once, not after the 0.15 second shrink, so the old model shrinks while the
            // new one grows.
            onComplete();
        }
    }

    public void PlayLevelUpEffect()
    {
        GameEffects.LoadEffect(GameEffects.instance.fairy_LevelUp, levelUpRoot_T, true);
    }

    public void OnDrag(float x)
    {
        // One unit of drag is a full turn, negated: x = 0.25 gives -90 degrees.
        manualRotationJoint_T.localEulerAngles = new Vector3(0f, x * -360f, 0f);
    }
}
