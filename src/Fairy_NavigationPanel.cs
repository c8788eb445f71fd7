/*
 * Draws the bottom navigation bar with a back button and three mode buttons: draw, buy egg and
 * fairy box. Setup lays them out across the canvas width, and taps are turned into the onBack or
 * onSwitchMode callbacks. walkInOut slides the bar up from below the screen and fades it.
 */
using System;
using UnityEngine;

public class Fairy_NavigationPanel : UIComponent
{

    public Transform mainJoint_T;
    public tk2dSlicedSprite backgroundSprite;

    public Button backButton;
    public tk2dSprite backButtonSprite;

    Action onBack;
    Action<FairyViewMode> onSwitchMode;

    public GameObject selectionButtonPrefab;
    public Transform selectionJoint_T;
    NavigationButton drawButton;
    NavigationButton buyEggButton;
    NavigationButton fairyBoxButton;

    readonly Color textColor = new Color(0.2f, 0.15f, 0.11f, 0.9f);
    readonly Color backgroundColor = new Color(0.2f, 0.15f, 0.11f, 0.1f);

    /// <summary>
    /// The bar's height sets both the background size and the back button's position. It is also
    /// the distance the bar slides when hidden.
    /// </summary>
    readonly float height = 140;

    public void Setup(Action onBack, Action<FairyViewMode> onSwitchMode)
    {
        this.onBack = onBack;
        this.onSwitchMode = onSwitchMode;

        backgroundSprite.dimensions = new Vector2(canvasWidth, height);
        backgroundSprite.color = backgroundColor;
        backgroundSprite.anchor = tk2dSprite.Anchor.LowerLeft;

        backButton.transform.localScale = new Vector3(0.75f, 0.75f, 0.75f);
        // Places the back button at the centre of a square the height of the bar, at (70, 70).
        backButton.localX = height / 2;
        backButton.localY = height / 2;

        drawButton = NavigationButton.Create(selectionJoint_T);
        buyEggButton = NavigationButton.Create(selectionJoint_T);
        fairyBoxButton = NavigationButton.Create(selectionJoint_T);

        drawButton.localX = 0;
        buyEggButton.localX = 160;
        fairyBoxButton.localX = 320;
        // The buttons sit 160 apart, and the joint is placed 240 left of centre. For example, a
        // canvas 1280 wide puts the buttons at x 400, 560 and 720.
        selectionJoint_T.localPosition = new Vector3(canvasWidth / 2f - 240, 0);

        Refresh();

        walkInOut = 0;
    }

    public override void OnButtonTap(Button button)
    {
        // The checks are separate ifs, so each matching button fires its callback, and the base
        // handler always runs afterwards.
        if (button == backButton)
        {
            onBack();
        }
        if (button == drawButton)
        {
            onSwitchMode(FairyViewMode.DRAW);
        }
        if (button == buyEggButton)
        {
            onSwitchMode(FairyViewMode.BUY);
        }
        if (button == fairyBoxButton)
        {
            onSwitchMode(FairyViewMode.VIEW);
        }
        base.OnButtonTap(button);
    }

    public override void OnWalkInOut(float offset)
    {
        walkInOut = offset;
        base.OnWalkInOut(offset);
    }

    public float walkInOut
    {
        set
        {
            // At value 0 the bar sits a full height (-140) below its rest position; at 1 it is at
            // 0.
            mainJoint_T.transform.localPosition = new Vector3(0, Mathf.Lerp(-height, 0, value), 0);
            spritesAlpha = value;


            drawButton.walkInOut = value;
            buyEggButton.walkInOut = value;
            fairyBoxButton.walkInOut = value;


        }
    }

    public void Refresh()
    {
        drawButton.Setup("@ui.fairy.navbutton.drawFairy", "UI_Icon_FairyDraw", 0);
        buyEggButton.Setup("@ui.fairy.navbutton.buyEgg", "UI_Icon_BuyEggs", 0);
        fairyBoxButton.Setup("@ui.fairy.navbutton.fairyBox", "UI_Icon_FairyBox", 0);
    }


}
