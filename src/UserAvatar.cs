/*
 * Create loads the prefab through UIComponentPool under the given parent and scales it evenly on
 * all three axes. Both SetAvatar overloads look up the character id in characterSettingPresetDict
 * and show that preset's UI icon on avatarSprite. The alpha and drawOrder properties also write
 * directly to that sprite.
 */
using UnityEngine;
using Data;

/// <summary>
/// A racer's picture: its character's icon.
/// </summary>
public class UserAvatar : UIComponent
{
    public tk2dSprite avatarSprite;

    public static UserAvatar Create(Transform parent, float scale)
    {
        UserAvatar avatar = UIComponentPool.Load<UserAvatar>(PrefabID.UserAvatar_Prefab, parent);
        avatar.transform.localScale = new Vector3(scale, scale, scale);
        return avatar;
    }

    public float alpha
    {
        // Write-only; it sets the colour to white with this alpha, which replaces any tint.
        set { avatarSprite.color = new Color(1, 1, 1, value); }
    }

    public int drawOrder
    {
        set { avatarSprite.SortingOrder = value; }
    }

    public void SetAvatar(Data.BaseUser user)
    {
        avatarSprite.SetSprite(RSProductionData.Get().characterSettingPresetDict[user.characterId].uiIconSpriteName);
    }

    public void SetAvatar(Player player)
    {
        avatarSprite.SetSprite(RSProductionData.Get().characterSettingPresetDict[player.currentCharacter.characterId].uiIconSpriteName);
    }
}
