/*
 * Builds a display platform that shows a character model and an optional fairy model at fixed
 * joint transforms. Create loads the platform prefab and, if it has no character object, adds one
 * under the inner joint. Both Setup overloads apply an outlook and scale the model by the
 * character preset's interface scale. SetupFairy swaps the fairy model.
 */
using UnityEngine;
using Data;

public class CharacterPlatform : Button 
{
	#region INSPECTOR FIELDS

	public Transform verticalJoint_T;
	public Transform horizontalJoint_T;
	public Transform innerJoint_T;
	public Transform fairyJoint_T;
    

    #endregion
    #region MEMBER FIELDS
    public CharacterObject characterObject;
    private FairyModelController fairyModelController;
    public tk2dSprite shadowSprite;
    
    #endregion

	#region MEMBER METHODS

	public static CharacterPlatform Create (Transform parent)
	{
		var obj = PrefabLoader.Load<CharacterPlatform> (PrefabID.CharacterPlatform_Prefab, parent);
        // The character object is loaded only when the prefab does not already carry one.
        if (obj.characterObject == null)
        {
            obj.characterObject = PrefabLoader.Load <CharacterObject >(PrefabID.CharacterObject_Prefab, obj.innerJoint_T);
        }
		return obj;
	}

	public void Setup (Data.Character character)
	{
        characterObject.Setup(character.outlookSet, AnimationType.NORMAL);
        // Scales all three axes evenly by the preset interface scale of this character id.
        float currentScale = RSProductionData.Get().characterSettingPresetDict[character.characterId].interfaceScale;
        characterObject.transform.localScale = new Vector3(currentScale, currentScale, currentScale);
    }

    public void SetupFairy(int fairyId)
    {
        Data.Fairy fairy = new Data.Fairy(fairyId);
        // Any previous fairy model is destroyed first, so at most one stays attached to the fairy
        // joint.
        if(fairyModelController != null)
        {
            Destroy(fairyModelController.gameObject);
        }
        // An id of 0 or below leaves no fairy model shown.
        if(fairy.fairyId>0)
        {
            fairyModelController = Common.InstantiateAt<FairyModelController>(fairy.modelPrefab,fairyJoint_T);
            fairyModelController.Setup(fairy.fairyId);
            fairyModelController.SetupLvEffect(false);
        }
    }

    public void Setup(OutlookSet outlookSet)
    {
        characterObject.Setup(outlookSet, AnimationType.NORMAL);
        float currentScale = RSProductionData.Get().characterSettingPresetDict[outlookSet.characterId].interfaceScale;
        characterObject.transform.localScale = new Vector3(currentScale, currentScale, currentScale);
    }

    #endregion
}
