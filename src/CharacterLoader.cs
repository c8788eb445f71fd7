using UnityEngine;

/// <summary>
/// Makes a racer's character model, dressed in its outlook and scaled for the playground.
/// </summary>
public static class CharacterLoader
{
    public static CharacterObject Load(PlayerControl playerControl, Transform parent, AnimationType animationType)
    {
        Data.Character character = playerControl.player.currentCharacter;
        CharacterObject characterObject = PrefabLoader.Load<CharacterObject>(PrefabID.CharacterObject_Prefab, parent);
        characterObject.Setup(character.outlookSet, animationType);
        float scale = RSProductionData.Get().characterSettingPresetDict[character.characterId].playgroundScale;
        characterObject.transform.localScale = new Vector3(scale, scale, scale);
        return characterObject;
    }
}
