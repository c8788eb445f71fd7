using UnityEngine;

/// <summary>
/// One item in the item list: its icon, its name and its level.
/// </summary>
public class Item_ListObject : ListAreaItemObject
{
    public tk2dSprite iconSprite;
    private Label nameLabel;
    private Label levelLabel;

    private Color mainColor = Common.HexToColor("#645645");

    public override void Reset()
    {
        Data.ItemData itemData = ((Item_ListData)listData).itemData;

        // Labels are made once, so a reused row keeps them.
        if (nameLabel == null)
        {
            nameLabel = AddLabel(transform).SetSize(6f).SetColor(mainColor).SetTextAnchor(TextAnchor.MiddleCenter);
            nameLabel.localX = 75; nameLabel.localY = -140;
            levelLabel = AddLabel(transform).SetSize(5.5f).SetColor(mainColor).SetTextAnchor(TextAnchor.MiddleCenter);
            levelLabel.localX = 75; levelLabel.localY = -165;
        }

        iconSprite.SetSprite(itemData.spriteName);
        iconSprite.transform.localPosition = new Vector3(75, -60, 0);
        nameLabel.SetText(itemData.name).Commit();
        levelLabel.SetText("Lv." + itemData.level).Commit();

        base.Reset();
    }
}
