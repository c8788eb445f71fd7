/*
 * Lays out one side of a two-choice egg draw panel, mirrored for the left (coin) or right
 * (diamond) variant, and fades and swings it in as the UI walks in. Setup picks the side from the
 * type id, places the icon, break line, name, description and counter, then calls Refresh for the
 * matching egg count and resets the walk-in value to zero. The walkInOut setter uses the labels
 * Setup creates, so Setup must run before any OnWalkInOut call.
 */
using UnityEngine;
using Data;

public class Fairy_DrawTypePanel : UIComponent
{
    //Defined in Inspector
    public Transform mainJoint_T;
    /// <summary>
    /// Set only by Setup; every mirrored position, anchor and rotation below branches on it.
    /// </summary>
    private bool isLeft; //is left or right type

    public tk2dSlicedSprite breakLineSprite;
    public tk2dSprite titleIconSprite;
    Label nameLabel;
    Label descriptionLabel;

    //Counter section
    public Transform counterPanelJoint_T;
    public tk2dSprite counterPanelIcon;
    public Transform counterPanelTitleJoint_T;
    public Transform counterPanelContentJoint_T;

    Label _counterTitleLabel;
    /// <summary>
    /// Created on first read and cached, so the first use (the title text in Setup) attaches it to
    /// its joint and later reads reuse it.
    /// </summary>
    Label counterTitleLabel
    {
        get
        {
            if (_counterTitleLabel == null)
            {
                _counterTitleLabel = AddLabel(counterPanelTitleJoint_T).SetDrawOrder(30, DrawLayerIds.DEFAULT)
                    .SetTextAnchor(TextAnchor.MiddleRight)
                    .SetColor(new Color(1f, 1f, 1f, 1f))
                    .SetSize(5.5f);
            }
            return _counterTitleLabel;
        }
    }
    Label _counterContentLabel;
    Label counterContentLabel
    {
        get
        {
            if (_counterContentLabel == null)
            {
                _counterContentLabel = AddLabel(counterPanelContentJoint_T).SetDrawOrder(30, DrawLayerIds.DEFAULT)
                    .SetTextAnchor(TextAnchor.MiddleRight)
                    .SetColor(titleTextColor)
                    .SetSize(6.5f);
            }
            return _counterContentLabel;
        }
    }

    /// <summary>
    /// Layout sizes in local units; the break line width is derived from them as 400 - 100 - 5 =
    /// 295.
    /// </summary>
    float contentWidth = 400f;
    float titleHeight = 55f;
    float iconSize = 100f;
    float spacing = 5f;
    Color titleTextColor = Common.HexToColor("#645645");
    Color titleBreakLineColor = Common.HexToColor("#aea395");

    //Public calls
    public void Setup(int typeId)
    {
        // Only type id 0 gives the left side; any other id gives the right side.
        isLeft = typeId == 0;
        titleIconSprite.SetSprite(isLeft ? "UI_Icon_EggCoin" : "UI_Icon_EggDiamond");
        // Centres the icon half its size in from the top corner: (50, -50) on the left, (-50, -50)
        // on the right.
        titleIconSprite.transform.localPosition = isLeft ? new Vector3(iconSize / 2f, -iconSize / 2f, 0) : new Vector3(-iconSize / 2f, -iconSize / 2f, 0);

        breakLineSprite.dimensions = new Vector2(contentWidth - iconSize - spacing, breakLineSprite.dimensions.y);
        breakLineSprite.anchor = (isLeft ? tk2dBaseSprite.Anchor.MiddleLeft : tk2dBaseSprite.Anchor.MiddleRight);
        breakLineSprite.transform.localPosition = isLeft ? new Vector3(iconSize + spacing, -titleHeight, 0f) : new Vector3(-iconSize - spacing, -titleHeight, 0f);

        nameLabel = Label.Create(mainJoint_T);
        nameLabel.SetText(isLeft ? "@keyword.fairy.basicEgg" : "@keyword.fairy.highEgg")
            .SetSize(10f)
            .SetColor(titleTextColor)
            .SetTextAnchor(isLeft ? TextAnchor.LowerLeft : TextAnchor.LowerRight);
        // Text starts just past the icon at x = 105 or -105; the name sits above the break line at
        // y = -50 and the description below it at y = -60.
        nameLabel.localX = isLeft ? (iconSize + spacing) : -(iconSize + spacing);
        nameLabel.localY = -titleHeight + spacing;

        descriptionLabel = Label.Create(mainJoint_T);
        descriptionLabel.SetText(isLeft ? "@ui.fairy.coinDraw.description" : "@ui.fairy.diamondDraw.description")
            .SetSize(7f)
            .SetColor(titleBreakLineColor)
            .SetTextAnchor(isLeft ? TextAnchor.UpperLeft : TextAnchor.UpperRight);
        descriptionLabel.localX = isLeft ? (iconSize + spacing) : -(iconSize + spacing);
        descriptionLabel.localY = -titleHeight - spacing;


        if (isLeft)
        {
            counterPanelJoint_T.transform.localPosition = new Vector3(descriptionLabel.localX, descriptionLabel.localY - 45, 0f);
        } else
        {
            // Shifts the counter a further 180 left of the right-aligned description, giving
            // (-285, -105) against (105, -105) on the left.
            counterPanelJoint_T.transform.localPosition = new Vector3(descriptionLabel.localX - 180, descriptionLabel.localY - 45, 0f);
        }

        counterTitleLabel.SetText("@ui.fairy.eggsCounter.title").Commit();
        counterPanelIcon.SetSprite(isLeft ? "UI_EggSmall" : "UI_QualityEggSmall");
        Refresh();

        // Starts fully transparent and turned nearly edge-on until OnWalkInOut moves it.
        walkInOut = 0f;
    }

    public void Refresh()
    {
        // The left side shows the user's fairyEggs count and the right side qualityEggs, formatted
        // and put into the translated counter text.
        counterContentLabel.SetText(Translate.T("ui.fairy.eggsCounter.description", "@num", Common.NumberText( isLeft? Game.runtimeData.user.fairyEggs : Game.runtimeData.user.qualityEggs )))
            .Commit();
    }

    void OnUserInfoUpdateBC()
    {
        Refresh();
    }

    //Inherit
    public override void OnWalkInOut(float offset)
    {
        base.OnWalkInOut(offset);
        walkInOut = offset;
    }
    public float walkInOut
    {
        set
        {
            nameLabel.SetColor(new Color(titleTextColor.r, titleTextColor.g, titleTextColor.b, value)).Commit();
            descriptionLabel.SetColor(new Color(titleBreakLineColor.r, titleBreakLineColor.g, titleBreakLineColor.b, value)).Commit();
            counterTitleLabel.SetColor(new Color(1f, 1f, 1f, value)).Commit();
            counterContentLabel.SetColor(new Color(titleTextColor.r, titleTextColor.g, titleTextColor.b, value)).Commit();

            spritesAlpha = value;

            // Offset 0 turns the panel to -89 or 89 degrees and offset 1 to -15 or 15, so the two
            // sides open toward each other and stay slightly angled.
            if (isLeft)
            {
                mainJoint_T.localEulerAngles = new Vector3(0f, Mathf.Lerp(-89f, -15f, value), 0f);
            }
            else
            {
                mainJoint_T.localEulerAngles = new Vector3(0f, Mathf.Lerp(89f, 15f, value), 0f);
            }
        }
    }


}
