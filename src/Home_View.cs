/*
 * Builds and handles the home view. OnPreLoading loads the bright theme background, stacks the
 * screen buttons, adds the ads button, and only then hands onComplete to the base view.
 * OnButtonTap switches to the view mapped to a screen button, or forwards the tap to the ads
 * button.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// The home screen, over the bright main theme, with the player's character on its platform and
/// one button to each of the other screens.
/// </summary>
public class Home_View : View
{
    /// <summary>
    /// Maps each screen button to the view it opens, so one lookup handles every screen button.
    /// </summary>
    readonly Dictionary<Button, ViewIndex> screenButtons = new Dictionary<Button, ViewIndex>();
    AdsButton adsButton;

    protected override ViewIndex _GetViewIndex()
    {
        return ViewIndex.HOME;
    }

    public override void OnPreLoading(Action onComplete)
    {
        BackgroundController.LoadBackbround(BackgroundId.MAIN_THEME_BRIGHT);

        AddScreenButton("@ui.home.fairy", ViewIndex.FAIRY);
        AddScreenButton("@ui.home.items", ViewIndex.ITEM);
        AddScreenButton("@ui.home.friendRequests", ViewIndex.SOCIAL_FRIENDREQUESTS);
        AddScreenButton("@ui.home.race", ViewIndex.GAMEPLAY);
        adsButton = PrefabLoader.Load<AdsButton>(PrefabID.AdsButton_Prefab, transform);
        adsButton.Setup();

        // The base preloading runs after every button exists.
        base.OnPreLoading(onComplete);
    }

    void AddScreenButton(string text, ViewIndex viewIndex)
    {
        GrowButton button = GrowButton.Create(transform);
        button.SetText(text, Color.white, 8)
            .SetBackgroundSprite("GrowButton_Yellow", "GrowButton_YellowHover")
            .SetSize(200, 70)
            .Commit();
        button.localX = 400;
        // Each button sits 90 below the one before it: fairy at 180, items at 90, friend requests
        // at 0, race at -90.
        button.localY = 180 - screenButtons.Count * 90;
        screenButtons.Add(button, viewIndex);
    }

    public override void OnButtonTap(Button button)
    {
        ViewIndex viewIndex;
        if (screenButtons.TryGetValue(button, out viewIndex))
        {
            ViewController.SwitchView(viewIndex);
        }
        else if (button == adsButton.button)
        {
            adsButton.OnButtonTap(button);
        }
    }
}
