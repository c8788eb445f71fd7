/*
 * Shows one fairy's level, the progress of its upgrade count, its price and an upgrade button.
 * Refresh reads the user's fairy through GetLevelInfo, styles the button by whether the user level
 * and count are enough, and caches those numbers. A tap on the button passes the cached numbers
 * and the fairy to the callback given to Setup, which makes the final decision. The walkInOut
 * value fades every label and the button.
 */
using System;
using UnityEngine;

public class Fairy_InfoPanel_Upgrade : UIComponent
{
    /// <summary>
    /// Receives the fairy, the current count, the max count and the required user level, in that
    /// order.
    /// </summary>
    Action<Data.Fairy, int, int, int> onLevelUp;

    public Transform powerUpButtonJoint_T;
    GrowButton powerUpButton;
    public Transform lv_Joint_T;
    Label lv_Label;
    Label lv_Value_Label;
    public Transform progress_Joint_T;
    public Transform price_Joint_T;

    Label progress_Label;
    Label price_Label;
    public tk2dSlicedSprite progressBarSprite;

    readonly Color titleTextColor = Common.HexToColor("#645645");
    readonly Color titleBreakLineColor = Common.HexToColor("#aea395");

    readonly float spacing = 15;

    /// <summary>
    /// The bar width always stays between these two lengths, so an empty count still shows a
    /// 25-wide stub.
    /// </summary>
    const float minBarLength = 25;
    const float maxBarLength = 160;

    static Color bar_Orange = new Color32(255, 185, 0, 255);
    static Color bar_Green = new Color32(125, 255, 0, 255);

    Data.Fairy fairyData;

    /// <summary>
    /// These are cached by Refresh so that a tap reports the values the button was styled from.
    /// </summary>
    int currentLevelCount;
    int currentLevelMaxCount;
    int currentLevelUserLevel;

    const string coinSpriteName = "UI_CoinSmall";
    const string diamondSpriteName = "UI_DiamondSmall";

    public void Setup(Action<Data.Fairy, int, int, int> onLevelUp)
    {
        this.onLevelUp = onLevelUp;

        lv_Label = Label.Create(lv_Joint_T);
        lv_Label
            .SetSize(6)
            .SetTextAnchor(TextAnchor.LowerCenter)
            .SetDrawOrder(15, DrawLayerIds.DEFAULT)
            .Commit();

        lv_Value_Label = Label.Create(lv_Joint_T);
        lv_Value_Label
            .SetSize(7.5f)
            .SetTextAnchor(TextAnchor.UpperCenter)
            .SetDrawOrder(15, DrawLayerIds.DEFAULT)
            .Commit();

        progress_Label = Label.Create(progress_Joint_T);
        progress_Label
            .SetSize(5)
            .SetTextAnchor(TextAnchor.MiddleCenter)
            .SetDrawOrder(15, DrawLayerIds.DEFAULT)
            .Commit();

        price_Label = Label.Create(price_Joint_T);
        price_Label
            .SetSize(7f)
            .SetTextAnchor(TextAnchor.MiddleRight)
            .SetDrawOrder(15, DrawLayerIds.DEFAULT)
            .SetColor(titleTextColor)
            .Commit();

        powerUpButton = GrowButton.Create(powerUpButtonJoint_T)
             .SetText("@ui.fairy.upgrade.button", new Color(0.3f, 0.2f, 0f), 6f)
             .SetTextAlignment(TextAlignment.Center)
             .SetBackgroundSprite("GrowButton_Yellow", "GrowButton_YellowHover")
             .SetSize(125, 65)
             .SetAnchor(AnchorIds.MIDDLE_LEFT)
             .SetDrawOrder(20, DrawLayerIds.DEFAULT);

        // The fade runs last because it recolours the labels and the button created above; the
        // panel starts invisible.
        walkInOut = 0;
    }

    public void Refresh(Data.Fairy fairy)
    {
        fairyData = fairy;

        var userFairy = new Data.UserFairy(Game.runtimeData.user, fairyData);

        lv_Label.SetText(Translate.T("keyword.level")).Commit();
        lv_Value_Label.SetText("" + userFairy.level).Commit();

        int maxCount = 0;
        int currency = 0;
        int userLevel = 0;
        // Returns the current count and fills the max count, the currency cost and the required
        // user level through out parameters.
        int currentCount = userFairy.GetLevelInfo(out maxCount, out currency, out userLevel);

        progress_Label.SetText(currentCount + "/" + maxCount).Commit();
        SetupProgressBar(currentCount, maxCount);
        // price
        price_Label.SetText(Common.NumberText(currency)).Commit();

        // Both grey states still accept taps, since OnButtonTap never checks them. Only the text
        // tells the two apart, and the level requirement takes priority over the count.
        if (Game.runtimeData.user.gameLevel.level < userLevel)
        {
            powerUpButton.SetText(Translate.T("ui.fairy.upgrade.button.lvRequire", "@level", userLevel));
            powerUpButton.SetBackgroundSprite("Grow_Gray", "Grow_GrayHover");

        }
        else if (currentCount < maxCount)
        {
            powerUpButton.SetText("@ui.fairy.upgrade.button");
            powerUpButton.SetBackgroundSprite("Grow_Gray", "Grow_GrayHover");
        }
        else
        {
            powerUpButton.SetText("@ui.fairy.upgrade.button");
            powerUpButton.SetBackgroundSprite("GrowButton_Yellow", "GrowButton_YellowHover");
        }
        // A single Commit applies both the text and background changes made in whichever branch
        // ran.
        powerUpButton.Commit();

        currentLevelCount = currentCount;
        currentLevelMaxCount = maxCount;
        currentLevelUserLevel = userLevel;
    }

    public void SetupProgressBar(int current, int max)
    {
        // When full, the bar turns green and pulses alpha 1 to 0.7 every 1.5 s; a running pulse is
        // stopped first, so refreshing a full bar again keeps one tween.
        if (current >= max)
        {
            iTween.Stop(progressBarSprite.gameObject);
            iTween.ValueTo(progressBarSprite.gameObject,
                iTween.Hash(
                "time", 1.5f,
                "from", 1f,
                "to", 0.7f,
                "looptype", iTween.LoopType.pingPong,
                "onupdate", (System.Action<object>)((newVal) =>
                {
                    progressBarSprite.color = new Color(bar_Green.r, bar_Green.g, bar_Green.b, (float)newVal);
                })
                ));
        }
        else
        {
            // Stopping the tween here keeps a pulse left over from a full bar from overwriting the
            // orange colour.
            iTween.Stop(progressBarSprite.gameObject);
            progressBarSprite.color = bar_Orange;
        }

        // Width is interpolated by the clamped ratio. For example, 3/6 gives 0.5 and a width of
        // 92.5; any count at or above max gives 160. Height is kept.
        progressBarSprite.dimensions = new Vector2(Mathf.Lerp(minBarLength, maxBarLength, Mathf.Clamp01((float)current / (float)max)), progressBarSprite.dimensions.y);
    }

    /// <summary>
    /// Each label is rebuilt from its base colour's RGB with the given alpha. The level caption
    /// uses the lighter break-line colour, and the progress label uses white.
    /// </summary>
    public float walkInOut
    {
        set
        {
            lv_Label.SetColor(new Color(titleBreakLineColor.r, titleBreakLineColor.g, titleBreakLineColor.b, value)).Commit();

            lv_Value_Label.SetColor(new Color(titleTextColor.r, titleTextColor.g, titleTextColor.b, value)).Commit();

            progress_Label.SetColor(new Color(1, 1, 1, value)).Commit();

            price_Label.SetColor(new Color(titleTextColor.r, titleTextColor.g, titleTextColor.b, value)).Commit();

            powerUpButton.alpha = value;
        }
    }

    public override void OnButtonTap(Button button)
    {
        if (button == powerUpButton)
        {
            // Sends the values cached by the last Refresh, not freshly read ones.
            onLevelUp(fairyData, currentLevelCount, currentLevelMaxCount, currentLevelUserLevel);
        }

    }

}
