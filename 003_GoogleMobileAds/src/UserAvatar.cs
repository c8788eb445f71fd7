using UnityEngine;

/// <summary>
/// A player's picture: the avatar icon of the player's character.
/// </summary>
public class UserAvatar : UIComponent
{
    public MeshRenderer avatarRenderer;

    public static UserAvatar Create(Transform parent, float scale)
    {
        UserAvatar avatar = PrefabLoader.Load<UserAvatar>(PrefabID.UserAvatar_Prefab, parent);
        avatar.transform.localScale = Vector3.one * scale;
        return avatar;
    }

    public int drawOrder
    {
        set { avatarRenderer.sortingOrder = value; }
    }

    public void SetAvatar(Data.BaseUser user)
    {
        avatarRenderer.material.mainTexture = RSProductionData.Get().characterSettingPresetDict[user.characterId].avatarIconTexture;
    }
}
