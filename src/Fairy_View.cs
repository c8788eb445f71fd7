using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// The fairy screen: the navigation bar, and the panels of its three modes. DRAW shows the two egg
/// types, each with its draw button, and the egg platform; BUY shows the egg packs; VIEW shows the
/// fairy box and the chosen fairy's model. While isBusy, taps are held.
/// </summary>
public class Fairy_View : View
{
    const float WALK_DURATION = 0.3f;

    public Fairy_NavigationPanel navigationPanel;
    public Fairy_DrawTypePanel basicDrawTypePanel;
    public Fairy_DrawTypePanel qualityDrawTypePanel;
    public Fairy_Platform platform;
    public Fairy_BuyEggPanel buyEggPanel;
    public Fairy_InfoPanel infoPanel;
    public Fairy_FairyPlatformController fairyPlatformController;
    public GameObject drawResultPanel_Prefab;

    public bool isBusy { get; set; }

    GrowButton basicDrawButton;
    GrowButton qualityDrawButton;
    Fairy_DrawResultPanel drawResultPanel;
    Dictionary<FairyViewMode, UIComponent[]> modePanels;

    protected override ViewIndex _GetViewIndex()
    {
        return ViewIndex.FAIRY;
    }

    public override void OnPreLoading(Action onComplete)
    {
        float left = -canvasWidth / 2f, top = canvasHeight / 2f;
        basicDrawTypePanel.transform.localPosition = new Vector3(left + 30, top - 30);
        qualityDrawTypePanel.transform.localPosition = new Vector3(-left - 30, top - 30);
        infoPanel.transform.localPosition = new Vector3(left, top);
        navigationPanel.transform.localPosition = new Vector3(left, -top);

        basicDrawTypePanel.Setup(0);
        qualityDrawTypePanel.Setup(1);
        basicDrawButton = AddDrawButton(basicDrawTypePanel, "@ui.fairy.draw.basicEgg", 130);
        qualityDrawButton = AddDrawButton(qualityDrawTypePanel, "@ui.fairy.draw.qualityEgg", -130);
        platform.Setup();
        buyEggPanel.Setup();
        // As the panel's prefab holds them, the upgrade section and its title are shown and hidden
        // with their root.
        infoPanel.upgradePanel.transform.parent = infoPanel.upgradePanelRoot;
        infoPanel.upgrade_ContentJoint_T.parent = infoPanel.upgradePanelRoot;
        infoPanel.Setup(this, fairyPlatformController);
        infoPanel.Refresh(new Data.Fairy(RSProductionData.Get().fairyPresets[0].fairyId));
        navigationPanel.Setup(() => ViewController.SwitchView(ViewIndex.HOME), SwitchMode);
        navigationPanel.WalkIn(null, WALK_DURATION);

        modePanels = new Dictionary<FairyViewMode, UIComponent[]>
        {
            { FairyViewMode.DRAW, new UIComponent[] { basicDrawTypePanel, qualityDrawTypePanel, platform } },
            { FairyViewMode.BUY, new UIComponent[] { buyEggPanel } },
            { FairyViewMode.VIEW, new UIComponent[] { infoPanel, fairyPlatformController } }
        };
        SwitchMode(FairyViewMode.DRAW);

        base.OnPreLoading(onComplete);
    }

    GrowButton AddDrawButton(Fairy_DrawTypePanel panel, string text, float x)
    {
        GrowButton button = GrowButton.Create(panel.transform);
        button.SetText(text, Color.white, 7)
            .SetBackgroundSprite("GrowButton_Yellow", "GrowButton_YellowHover")
            .SetSize(260, 70)
            .Commit();
        button.localX = x;
        button.localY = -260;
        return button;
    }

    void SwitchMode(FairyViewMode mode)
    {
        foreach (KeyValuePair<FairyViewMode, UIComponent[]> pair in modePanels)
        {
            foreach (UIComponent panel in pair.Value)
            {
                panel.SetActive(pair.Key == mode);
                if (pair.Key == mode) panel.WalkIn(null, WALK_DURATION);
            }
        }
        RefreshEggCounters();
    }

    void RefreshEggCounters()
    {
        basicDrawTypePanel.Refresh();
        qualityDrawTypePanel.Refresh();
    }

    /// <summary>
    /// The server takes an egg of the type and gives a fairy; the platform opens the egg, and the
    /// result panel shows the fairy once it has come out. A tap on the result panel closes it.
    /// </summary>
    void Draw(int eggTypeId)
    {
        platform.PlayClickEffect();
        new API.User.FairyDraw(eggTypeId, (fairyId) =>
        {
            isBusy = true;
            RefreshEggCounters();
            platform.PlayDrawAnimation(fairyId, () => ShowDrawResult(new Data.Fairy(fairyId)), () => isBusy = false);
        }, () =>
        {
            var dialogSetting = new DialogSetting();
            dialogSetting.SetTitle("@error.fairy.draw.noEgg");
            dialogSetting.AddButton("@button.ok", null, true);
            DialogController.Show(dialogSetting);
        }).Request();
    }

    void ShowDrawResult(Data.Fairy fairy)
    {
        Fairy_DrawResultPanel panel = Common.InstantiateAt<Fairy_DrawResultPanel>(drawResultPanel_Prefab, transform);
        panel.Setup(fairy, new Data.UserFairy(Game.runtimeData.user, fairy).levelStockCount,
            () => panel.WalkOut(() => Destroy(panel.gameObject), WALK_DURATION));
        panel.WalkIn(null, WALK_DURATION);
        drawResultPanel = panel;
    }

    public override void OnButtonTap(Button button)
    {
        if (isBusy)
        {
            return;
        }
        if (button == basicDrawButton)
        {
            Draw(0);
        }
        if (button == qualityDrawButton)
        {
            Draw(1);
        }
        if (drawResultPanel != null && button == drawResultPanel)
        {
            drawResultPanel.onCompleted();
        }
        navigationPanel.OnButtonTap(button);
        buyEggPanel.OnButtonTap(button);
        infoPanel.OnButtonTap(button);
    }
}
