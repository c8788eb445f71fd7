/*
 * Shows a user's level in one label. Create must run before drawOrder or Setup, because it makes
 * the label they use.
 */
using UnityEngine;

/// <summary>
/// A player's level, as "Lv." and the number.
/// </summary>
public class GameLevelIcon : UIComponent
{
    Label label;

    public static GameLevelIcon Create(Transform parent)
    {
        GameLevelIcon levelIcon = PrefabLoader.Load<GameLevelIcon>(PrefabID.GameLevelIcon_Prefab, parent);
        levelIcon.label = levelIcon.AddLabel(levelIcon.transform).SetSize(5.2f);
        return levelIcon;
    }

    public int drawOrder
    {
        set { label.drawOrder = value; }
    }

    public void Setup(Data.BaseUser user)
    {
        // The translated prefix is joined directly to the number, so level 12 shows as the prefix
        // followed by "12", with no space added.
        label.SetText(Translate.T("keyword.level") + user.gameLevel.level).Commit();
    }
}
