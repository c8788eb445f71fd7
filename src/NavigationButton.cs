/*
 * Shows a navigation button with an icon, text and number. Setup creates its two labels on the
 * first call only, so it can be called again to change the text, icon or number without adding
 * labels. walkInOut fades the button and needs Setup to have run first, because it colours those
 * labels.
 */
using UnityEngine;

/// <summary>
/// A button of a navigation bar: an icon above its text, and a number beside the icon when the
/// number isn't 0.
/// </summary>
public class NavigationButton : Button
{
    public tk2dSprite iconSprite;
    Label textLabel;
    Label numberLabel;

    /// <summary>
    /// Text colour at full opacity; walkInOut scales its alpha.
    /// </summary>
    readonly Color textColor = new Color(0.2f, 0.15f, 0.11f, 0.9f);

    public static NavigationButton Create(Transform parent)
    {
        return PrefabLoader.Load<NavigationButton>(PrefabID.NavigationButton_Prefab, parent);
    }

    public void Setup(string text, string iconSpriteName, int number)
    {
        if (textLabel == null)
        {
            textLabel = AddLabel(transform).SetSize(6).SetTextAnchor(TextAnchor.MiddleCenter);
            textLabel.localY = 30;
            numberLabel = AddLabel(transform).SetSize(5).SetTextAnchor(TextAnchor.MiddleCenter);
            numberLabel.localX = 35;
            numberLabel.localY = 110;
        }
        iconSprite.SetSprite(iconSpriteName);
        iconSprite.transform.localPosition = new Vector3(0, 80, 0);
        textLabel.SetText(text).Commit();
        // A number of 0 clears the label, so no count is shown.
        numberLabel.SetText(number == 0 ? string.Empty : Common.NumberText(number)).Commit();
    }

    public float walkInOut
    {
        set
        {
            // walkInOut multiplies the alphas. At 0.5 the text alpha is 0.45, and the number and
            // sprites are at 0.5.
            textLabel.SetColor(new Color(textColor.r, textColor.g, textColor.b, textColor.a * value)).Commit();
            numberLabel.SetColor(new Color(1, 1, 1, value)).Commit();
            spritesAlpha = value;
        }
    }
}
