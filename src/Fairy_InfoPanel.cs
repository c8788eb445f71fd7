/*
 * Builds and drives the fairy information screen. Setup creates every label, places the grid panel
 * and wires the upgrade panel. Refresh fills them from one Data.Fairy and the user's copy of it,
 * and also refreshes the platform controller, the grid and, when the user has the fairy in stock,
 * the upgrade panel. A tap on the upgrade button comes back through OnUpgrade, which checks user
 * level and count, goes through CoinRequire, asks for confirmation in a dialog and sends the
 * upgrade request; success refreshes the panel and plays the level-up coroutine. Setup must run
 * before Refresh or walkInOut, since both use the objects it creates.
 */
using System.Collections;
using UnityEngine;

public class Fairy_InfoPanel : UIComponent
{
    public Transform leftJoint_T;
    public Transform rightJoint_T;
    DescriptionPanel listTitlePanel;

    public Transform fairyIconContainer_T;
    FairyIcon fairyIcon;

    public Transform information_TitleLabelJoint_T;
    Label information_TitleLabel;

    public Transform information_LevelLabelContainer_T;
    Label information_LevelLabel;

    public Transform information_quantityLabelContainer_T;
    Label information_quantityLabel;
    public Transform detail_ContentJoint_T;
    Label detail_TitleLabel;
    Label detail_ContentLabel;

    public Transform story_ContentJoint_T;
    Label story_TitleLabel;
    Label story_ContentLabel;

    public Transform upgrade_ContentJoint_T;
    Label upgrade_TitleLabel;

    public GameObject gridPanel_Prefab;
    Fairy_GridPanel gridPanel;


    public Fairy_InfoPanel_Upgrade upgradePanel;
    public Transform upgradePanelRoot;

    /// <summary>
    /// These are base colours: walkInOut multiplies them by an alpha-only colour on every fade, so
    /// the labels are always recoloured from these values and never from their current, already
    /// faded colour.
    /// </summary>
    readonly Color mainColor = Common.HexToColor("#645645");
    readonly Color subColor = Common.HexToColor("#837058");
    readonly Color whiteColor = Common.HexToColor("#ffffff");

    /// <summary>
    /// Titles sit spacing above their joint with a lower-left anchor, and content sits spacing
    /// below it with an upper-left anchor. Each joint therefore leaves a 16-unit gap between a
    /// title and its text.
    /// </summary>
    readonly float spacing = 8;

    Fairy_View fairyView;
    Fairy_FairyPlatformController fairyController;

    /// <summary>
    /// Holds the fairy last passed to Refresh; PlayUpgradeEffect reads it when it shows the
    /// completion dialog.
    /// </summary>
    Data.Fairy fairyData;

    public void Setup(Fairy_View fairyView, Fairy_FairyPlatformController fairyController)
    {
        this.fairyView = fairyView;
        this.fairyController = fairyController;

        // The right joint's x set here is replaced by walkInOut at the end of Setup; it only
        // returns to canvasWidth - 30's neighbourhood (canvasWidth) once walkInOut reaches 1.
        leftJoint_T.localPosition = new Vector3(30, -30);
        rightJoint_T.localPosition = new Vector3(canvasWidth - 30, -30);

        gridPanel = Common.InstantiateAt<Fairy_GridPanel>(gridPanel_Prefab, rightJoint_T);
        gridPanel.Setup(
            (selectedId) =>
            {
                // A grid selection arrives as a bare id, so a new Data.Fairy is built from it and
                // the whole panel refreshes, the grid included.
                Refresh(new Data.Fairy(selectedId));
            }
        );
        // The grid sits 450 to the left of the right joint, matching the 450 the joint slides off
        // screen in walkInOut. At value 0 the grid's origin is therefore exactly at canvasWidth.
        gridPanel.localX = -450;
        gridPanel.localY = 0;

        // information
        fairyIcon = FairyIcon.Create(fairyIconContainer_T);

        information_TitleLabel = Label.Create(information_TitleLabelJoint_T);
        information_TitleLabel
            .SetSize(9)
            .SetColor(mainColor)
            .SetTextAnchor(TextAnchor.LowerLeft)
            .SetDrawOrder(10, DrawLayerIds.DEFAULT);

        information_TitleLabel.localY = spacing;
        information_TitleLabel.localX = spacing;


        information_LevelLabel = Label.Create(information_LevelLabelContainer_T);
        // The level and quantity labels use draw order 15, so they draw above the title at order
        // 10.
        information_LevelLabel.SetSize(6).SetColor(whiteColor).SetTextAnchor(TextAnchor.MiddleCenter).SetDrawOrder(15, DrawLayerIds.DEFAULT);

        information_quantityLabel = Label.Create(information_quantityLabelContainer_T);
        information_quantityLabel.SetSize(6).SetColor(whiteColor).SetTextAnchor(TextAnchor.MiddleCenter).SetDrawOrder(15, DrawLayerIds.DEFAULT);

        // detail
        detail_TitleLabel = Label.Create(detail_ContentJoint_T);
        detail_TitleLabel
            .SetSize(8)
            .SetColor(mainColor)
            .SetTextAnchor(TextAnchor.LowerLeft)
            .SetDrawOrder(10, DrawLayerIds.DEFAULT)
            .SetText("@ui.fairy.info.detail.title")
            .Commit();

        detail_TitleLabel.localY = spacing;
        detail_TitleLabel.localX = spacing;

        detail_ContentLabel = Label.Create(detail_ContentJoint_T);
        // Body text wraps at a width of 360 and grows downward from the joint because of the
        // upper-left anchor.
        detail_ContentLabel
            .SetSize(6)
            .SetColor(subColor)
            .SetTextAnchor(TextAnchor.UpperLeft)
            .SetWordWarp(360)
            .SetDrawOrder(10, DrawLayerIds.DEFAULT);

        detail_ContentLabel.localY = -spacing;
        detail_ContentLabel.localX = spacing;

        // story
        story_TitleLabel = Label.Create(story_ContentJoint_T);
        story_TitleLabel
            .SetSize(8)
            .SetColor(mainColor)
            .SetTextAnchor(TextAnchor.LowerLeft)
            .SetDrawOrder(10, DrawLayerIds.DEFAULT)
            .SetText("@ui.fairy.info.story.title")
            .Commit();

        story_TitleLabel.localY = spacing;
        story_TitleLabel.localX = spacing;

        story_ContentLabel = Label.Create(story_ContentJoint_T);
        story_ContentLabel
            .SetSize(6)
            .SetColor(subColor)
            .SetTextAnchor(TextAnchor.UpperLeft)
            .SetWordWarp(360)
            .SetDrawOrder(10, DrawLayerIds.DEFAULT);

        story_ContentLabel.localY = -spacing;
        story_ContentLabel.localX = spacing;


        upgrade_TitleLabel = Label.Create(upgrade_ContentJoint_T);
        upgrade_TitleLabel
            .SetSize(8)
            .SetColor(mainColor)
            .SetTextAnchor(TextAnchor.LowerLeft)
            .SetDrawOrder(10, DrawLayerIds.DEFAULT)
            .SetText("@ui.fairy.upgrade.title")
            .Commit();

        upgrade_TitleLabel.localY = spacing;
        upgrade_TitleLabel.localX = spacing;

        // The upgrade panel reports its tap with its own cached count, max and required user
        // level, which OnUpgrade checks.
        upgradePanel.Setup(OnUpgrade);


        // This call comes last because the setter touches the icon, the grid, the upgrade panel
        // and the labels created above. It starts the panel hidden: the left joint is turned to
        // -89 degrees and the right joint sits at canvasWidth + 450.
        walkInOut = 0;

    }

    /// <summary>
    /// forceRefresh is only forwarded to the platform controller; every label is rewritten on every
    /// call either way.
    /// </summary>
    public void Refresh(Data.Fairy fairyData, bool forceRefresh = false)
    {
        this.fairyData = fairyData;
        // info
        fairyIcon.Setup(fairyData);

        information_TitleLabel.SetText(fairyData.name).Commit();
        information_LevelLabel.SetText(Translate.T("ui.fairy.info.rank", "@rank", fairyData.rankName)).Commit();

        // A fresh UserFairy is built from the runtime user on each call, so the stock count and
        // in-stock state follow the latest user data.
        var userFairy = new Data.UserFairy(Game.runtimeData.user, fairyData);

        information_quantityLabel.SetText(Translate.T("ui.fairy.info.quantity", "@num", userFairy.levelStockCount)).Commit();

        // detail
        detail_ContentLabel.SetText(fairyData.detailText).Commit();

        // story
        story_ContentLabel.SetText(fairyData.descriptionText).Commit();

        // others
        fairyController.Refresh(fairyData, forceRefresh);

        gridPanel.Refresh();

        // The upgrade section is hidden for fairies the user does not have in stock, and it is
        // only refreshed while shown.
        upgradePanelRoot.gameObject.SetActive(userFairy.isInStock);

        // upgrade
        if (userFairy.isInStock)
            upgradePanel.Refresh(fairyData);
    }

    /// <summary>
    /// The checks run in a fixed order, so the user-level dialog wins over the count dialog. Only
    /// when both pass is a coin cost looked up and confirmation asked.
    /// </summary>
    void OnUpgrade(Data.Fairy fairyData, int count, int max, int userLevel)
    {
        if (Game.runtimeData.user.gameLevel.level < userLevel)
        {
            var dialogSetting = new DialogSetting();
            dialogSetting.SetTitle("@dialog.fairy.upgrade.insufficientUserLv");
            dialogSetting.AddButton("@button.ok", null, true);
            DialogController.Show(dialogSetting);
            return;
        }

        // For example, a count of 3 against a max of 5 stops here with the insufficient dialog.
        if (count < max)
        {
            var dialogSetting = new DialogSetting();
            dialogSetting.SetTitle("@dialog.fairy.upgrade.insufficient");
            dialogSetting.AddButton("@button.ok", null, true);
            DialogController.Show(dialogSetting);
            return;
        }

        // The cost table is indexed by the fairy's current level minus one, so a level-1 fairy
        // reads entry 0.
        int cost = Game.database.fairyLevel_CurrencyCostTable[Game.runtimeData.user.fairyLvDict[fairyData.fairyId] - 1];

        // The confirmation dialog is built inside the first callback given to CoinRequire, so it
        // is only shown if that callback runs.
        Game.runtimeData.user.CoinRequire(cost,
            () =>
            {
                var dialogSetting = new DialogSetting();
                dialogSetting.SetTitle("@dialog.fairy.upgrade.title");
                dialogSetting.SetSubTitle(Translate.T("dialog.fairy.upgrade.description", "@fairyName", fairyData.name, "@coin", cost, "@effect", fairyData.levelupDescription));
                dialogSetting.SetCancelButton(() =>
                {
                });

                dialogSetting.SetDialogIcon("UI_Icon_PowerUpComplete");

                dialogSetting.AddButton("@ui.fairy.upgrade.button",
                    () =>
                    {
                        var fairyUpgradeAPI = new API.User.FairyUpgrade(
                            fairyData.fairyId,
                            (fairyCurrentLv) =>
                            {
                                AudioManager.sfx.Play(SfxIds.UI_COIN_USE);

                                // The platform is refreshed with force only when the new level
                                // equals one of the two configured effect levels.
                                Refresh(fairyData,
                                    fairyCurrentLv == Game.Config.fairyEffectLv1 ||
                                    fairyCurrentLv == Game.Config.fairyEffectLv2);

                                // Runs after Refresh, so the completion dialog reads the upgraded
                                // level.
                                StartCoroutine(PlayUpgradeEffect());
                            },
                            () =>
                            {
                                var diag = new DialogSetting();
                                diag.SetTitle("@error.fairy.upgrade.invalidLvUp");
                                diag.AddButton("@button.ok", null, true);
                                DialogController.Show(diag);
                            },
                            () =>
                            {
                                var diag = new DialogSetting();
                                diag.SetTitle("@error.fairy.upgrade.insufficient");
                                diag.AddButton("@button.ok", null, true);
                                DialogController.Show(diag);
                            },
                            () =>
                            {
                                var diag = new DialogSetting();
                                diag.SetTitle("@error.fairy.upgrade.userLvInsufficient");
                                diag.AddButton("@button.ok", null, true);
                                DialogController.Show(diag);
                            }
                        );

                        // Do Request
                        fairyUpgradeAPI.Request();
                    },
                    true);

                DialogController.Show(dialogSetting);
            },
            () =>
            {
            }
        );
    }

    void ShowUpgradeCompleteDialog(Data.Fairy fairyData)
    {
        var userFairy = new Data.UserFairy(Game.runtimeData.user, fairyData);

        var dialogSetting = new DialogSetting();
        dialogSetting.SetTitle("@dialog.fairy.upgrade.complete.title");
        dialogSetting.SetSubTitle(Translate.T("dialog.fairy.upgrade.complete.description", "@fairyName", userFairy.name, "@level", userFairy.level));
        dialogSetting.SetDialogIcon("UI_Icon_PowerUpComplete");
        dialogSetting.AddButton("@button.ok", null, true);
        DialogController.Show(dialogSetting);
    }

    /// <summary>
    /// Marks the fairy view busy for the whole effect and clears it only inside the delayed action,
    /// together with the completion dialog.
    /// </summary>
    IEnumerator PlayUpgradeEffect()
    {
        fairyView.isBusy = true;

        // Waits one frame, so the effect starts after the Refresh that triggered it.
        yield return null;

        AudioManager.sfx.Play(SfxIds.UI_FairyLevelUP);

        fairyController.PlayLevelUpEffect();

        // The completion dialog and the busy flag are released together, after a delay of 3 set in
        // RunDelayAction.
        Game.GetActivity().RunDelayAction(() =>
        {
            ShowUpgradeCompleteDialog(fairyData);
            fairyView.isBusy = false;
        }, 3);
    }
    public override void OnWalkInOut(float offset)
    {
        walkInOut = offset;
        base.OnWalkInOut(offset);
    }

    /// <summary>
    /// Write-only fade value, with 0 fully hidden and 1 fully shown. For example, at 0.5 the left
    /// joint turns to -52 degrees and the right joint sits at canvasWidth + 225.
    /// </summary>
    public float walkInOut
    {
        set
        {
            leftJoint_T.localEulerAngles = new Vector3(0, Mathf.Lerp(-89, -15, value), 0);

            rightJoint_T.localPosition = new Vector3(Mathf.Lerp(canvasWidth + 450, canvasWidth, value), -30, 0);

            fairyIcon.alpha = value;
            spritesAlpha = value;

            // Multiplying by (1, 1, 1, value) keeps each label's hue and scales only its alpha.
            // For example, mainColor at value 0.5 keeps its RGB with alpha 0.5.
            var color = new Color(1, 1, 1, value);

            information_TitleLabel.SetColor(mainColor * color).Commit();
            information_LevelLabel.SetColor(whiteColor * color).Commit();
            information_quantityLabel.SetColor(whiteColor * color).Commit();
            detail_ContentLabel.SetColor(subColor * color).Commit();
            story_ContentLabel.SetColor(subColor * color).Commit();

            gridPanel.walkInOut = value;
            upgradePanel.walkInOut = value;

        }
    }


    /// <summary>
    /// Each tap is forwarded to both child panels; the upgrade panel ignores every button but its
    /// own.
    /// </summary>
    public override void OnButtonTap(Button button)
    {
        base.OnButtonTap(button);

        gridPanel.OnButtonTap(button);

        upgradePanel.OnButtonTap(button);
    }
}
