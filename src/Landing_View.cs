/*
 * The landing screen view. During preloading it sets the analytics screen and creates the flow
 * controller. It plays the background music, loads the background and builds the UI in a coroutine
 * before finishing the base preloading. Once walked in, it starts the flow controller's init
 * chain. Button taps reach the controller only while canInteraction is true. ShowGrowButton and
 * DismissGrowButton are the fades the controller uses.
 */
using UnityEngine;
using System.Collections;
using System;

public class Landing_View : View
{
    // Views
    public tk2dSprite splashSprite;
    public Transform buttonsPanel_T;
    /// <summary>
    /// The three buttons are built in BuildUI rather than assigned in the inspector, and stay
    /// inactive until the flow controller shows them.
    /// </summary>
    [HideInInspector]
    public GrowButton facebookButton;
    [HideInInspector]
    public GrowButton accountButton;
    [HideInInspector]
    public GrowButton guestButton;
    public Transform versionTextRoot;
    private Label versionText;
    public Landing_ProgressPanel progressPanel;

    // Flow
    private Landing_FlowController flowController;

    protected override ViewIndex _GetViewIndex()
    {
        return ViewIndex.LANDING;
    }

    public override void OnPreLoading(System.Action onComplete)
    {
        // Log GA
        Game.GetActivity().SetGAScreen(GoogleAnalyticsScreen.LANDING);

        flowController = new Landing_FlowController(this);
        AudioManager.bgm.Play(BgmIds.SHOPPING, 0);

        // Load background
        BackgroundController.LoadBackbround(BackgroundId.LANDING);

        // base.OnPreLoading runs only after BuildUI has finished, one frame later.
        StartCoroutine(BuildUI(() => base.OnPreLoading(onComplete)));
    }

    public IEnumerator BuildUI(System.Action onComplete)
    {
        progressPanel.Setup();

        versionText = Label.Create(versionTextRoot);
        versionText.SetSize(5).SetColor(new Color(0.1f, 0.1f, 0.1f, 1f)).SetTextAnchor(TextAnchor.UpperLeft).SetDrawOrder(10, DrawLayerIds.DEFAULT).SetText("v" + Application.version).Commit();

        facebookButton = GrowButton.Create(buttonsPanel_T);
        facebookButton.SetText("@ui.landing.facebooklogin", new Color(1, 1, 1), 9.5f)
            .SetBackgroundSprite("GrowButton_Facebook_Sharp", "GrowButton_FacebookHover_Sharp")
            .SetIcon("facebookIcon", 140, 1)
            .SetSize(canvasWidth, 140.0f)
            .SetAnchor(AnchorIds.BOTTOM_CENTER)
            .SetCenterIgnoreIcon(true)
            .Commit();
        // Heights above the bottom anchor: guest at 0, Facebook at 90 and account at 230.
        facebookButton.localY = 90;
        facebookButton.SetActive(false);

        guestButton = GrowButton.Create(buttonsPanel_T);
        guestButton.SetText("@ui.landing.guestlogin", new Color(0.5f, 0.5f, 0.5f), 7)
            .SetBackgroundSprite("Grow_Gray_Sharp", "Grow_GrayHover_Sharp")
            .SetIcon("nosaveIcon", 140, 0.6f)
            .SetSize(canvasWidth, 90.0f)
            .SetAnchor(AnchorIds.BOTTOM_CENTER)
            .SetCenterIgnoreIcon(true)
            .Commit();
        guestButton.localY = 0;
        guestButton.SetActive(false);

        accountButton = GrowButton.Create(buttonsPanel_T);
        accountButton.SetText("@ui.landing.accountlogin", new Color(0.5f, 0.5f, 0.5f), 7)
            .SetBackgroundSprite("Grow_Gray_Sharp", "Grow_GrayHover_Sharp")
            .SetSize(canvasWidth, 90.0f)
            .SetAnchor(AnchorIds.BOTTOM_CENTER)
            .Commit();
        accountButton.localY = 230;
        accountButton.SetActive(false);

        // Waits one frame before reporting that the UI is built.
        yield return null;

        onComplete.Invoke();
    }

    public override void OnButtonTap(Button button)
    {
        base.OnButtonTap(button);

        // Handle guestLogin button
        if (flowController.canInteraction) // Ignore if facebookLogin call back, API called not yet then
        {
            // Guest login, confirm with second dialog
            if (button == guestButton)
            {
                flowController.GuestStartFlow();
            }

            // Facebook login, handling secondary logic
            if (button == facebookButton)
            {
                flowController.FacebookStartFlow();
            }

            // Account login
            if (button == accountButton)
            {
                flowController.AccountStartFlow();
            }
        }
    }

    public override void OnWalkInOut(float offset)
    {
        // The splash and version text fade with the view's walk offset.
        splashSprite.color = new Color(1, 1, 1, offset);
        versionText.SetColor(new Color(0.1f, 0.1f, 0.1f, offset)).Commit();
        base.OnWalkInOut(offset);
    }


    public override void OnWalkedIn()
    {
        base.OnWalkedIn();
        flowController.GameInitFlow();
    }


    // Function
    public void ShowGrowButton(GrowButton growButton, System.Action onComplete = null)
    {
        // Made transparent before activation so the button does not flash at full opacity.
        growButton.alpha = 0f;
        growButton.SetActive(true);
        Common.iTweenChange(this.gameObject, 0.5f,
            (float offset) =>
            {
                growButton.alpha = offset;
            },
            onComplete
        );
    }
    public void DismissGrowButton(GrowButton growButton, System.Action onComplete = null)
    {
        Common.iTweenChange(this.gameObject, 0.5f,
            (float offset) =>
            {
                growButton.alpha = 1f - offset;
            },
            () =>
            {
                // Deactivated once fully faded, so the button no longer receives taps.
                growButton.SetActive(false);
                if (onComplete != null) onComplete.Invoke();
            }
        );
    }
}
