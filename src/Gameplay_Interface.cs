/*
 * Gameplay_Interface is the in-match HUD. Create loads the prefab and runs Setup, which builds the
 * position, item/skill, emotion, announcer and mini-map panels and places the jump button. While
 * the HUD is not busy and a main player control exists, FixedUpdate refreshes three panels each
 * physics step. Touch-downs are routed to player actions through playgroundControl. ForceUnloadUI
 * sets isBusy and destroys the panels, and from then on refreshes, input and announcer or mini-map
 * events are ignored.
 */
using System;
using UnityEngine;
using Data;

public class Gameplay_Interface : UIComponent
{
    public Transform mainJoint_T;

    public Button jumpButton;

    [HideInInspector]
    public Gameplay_Interface_ItemSkillPanel itemSkillPanel;
    [HideInInspector]
    public Gameplay_Interface_PositionPanel positionPanel;
    [HideInInspector]
    public Gameplay_Interface_EmotionPanel emotionPanel;
    [HideInInspector]
    public Gameplay_Interface_AnnouncerPanel announcerPanel;
    [HideInInspector]
    public Gameplay_Interface_MiniMapPanel miniMapPanel;


    public GameObject[] counterPrefab;


    public tk2dSlicedSprite maskSprite;

    // isBusy控制UI用
    private bool isBusy;

    public static Gameplay_Interface Create(Transform parent)
    {
        // Setup is private, so Create is the only path that builds the panels.
        Gameplay_Interface _this = PrefabLoader.Load<Gameplay_Interface>(PrefabID.Gameplay_Interface_Prefab, parent);
        _this.Setup();

        return _this;
    }

    /// <summary>
    /// These properties look up the current activity and match on every access and cache nothing.
    /// </summary>
    public PlaygroundControl playgroundControl { get { return Game.GetActivity().playgroundControl; } }
    public Match match { get { return Match.GetCurrentMatch(); } }
    public PlayerControl myPlayerControl { get { return playgroundControl.mainPlayerControl; } }
    public Player me { get { return match.me; } }

    /// <summary>
    /// index selects a prefab from counterPrefab and must be in range. The counter appears at the
    /// canvas centre (y is negative downward). It walks in over 0.3 s, waits 0.6 s, walks out over
    /// 0.2 s and is then destroyed, about 1.1 s in total.
    /// </summary>
    public void ShowCounter(int index)
    {
        var counterObject = InstantiateAt<Gameplay_Interface_PositionObject>(counterPrefab[index], mainJoint_T);
        counterObject.Setup();
        counterObject.localX = canvasWidth / 2;
        counterObject.localY = canvasHeight / -2;
        counterObject.WalkIn(() =>
        {
            Common.RunDelayAction(() =>
            {
                counterObject.WalkOut(() => { UnityEngine.Object.DestroyObject(counterObject.gameObject); }, 0.2f);
            }, 0.6f);
        }, 0.3f);
    }


    /// <summary>
    /// Setups this instance.不要來這行設定此物
    /// </summary>
    private void Setup()
    {
        // The mask is made 2 units larger than the canvas and centred on it, so no edge shows. It
        // starts fully transparent black.
        maskSprite.dimensions = new Vector2(canvasWidth + 2, canvasHeight + 2);
        maskSprite.color = new Color(0, 0, 0, 0);
        maskSprite.transform.localPosition = new Vector3(canvasWidth / 2, canvasHeight / -2, 0);

        // Each panel keeps the HUD it was given; the emotion panel is parented to this transform
        // instead.
        positionPanel = Gameplay_Interface_PositionPanel.Create(this);
        itemSkillPanel = Gameplay_Interface_ItemSkillPanel.Create(this, itemButtonClicked, SkillButtonClicked);
        emotionPanel = Gameplay_Interface_EmotionPanel.Create(transform, emotionClicked);
        announcerPanel = Gameplay_Interface_AnnouncerPanel.Create(this);
        miniMapPanel = Gameplay_Interface_MiniMapPanel.Create(this);

        // Places the jump button 120 units in from the right and bottom edges; e.g. a 1280x720
        // canvas puts it at (1160, -600). Non-penetrable with order 50, so touches stop at it.
        jumpButton.localX = canvasWidth - 120;
        jumpButton.localY = -canvasHeight + 120;
        jumpButton.isPenetrable = false;
        jumpButton.order = 50;

    }

    /// <summary>
    /// Sets the alpha.
    /// </summary>
    /// <param name="toAlpha">To alpha.</param>
    /// <param name="onComplete">On complete.</param>
    public void SetMaskAlpha(float toAlpha, Action onComplete)
    {
        // Stopping the running tween first makes a new fade start from the mask's current alpha
        // instead of fighting the old tween.
        iTween.Stop(maskSprite.gameObject);
        var fromAlpha = maskSprite.color.a;

        // Fades linearly from the current alpha to toAlpha with a duration argument of 1, then
        // calls onComplete.
        Common.iTweenChange(maskSprite.gameObject, 1, (offset) =>
        {
            maskSprite.color = new Color(0, 0, 0, Easing.Linear(fromAlpha, toAlpha, offset));
        }
        , onComplete);
    }

    /// <summary>
    /// 砍掉這個頁面
    /// </summary>
    public void ForceUnloadUI()
    {
        // isBusy is set before the panels are destroyed so FixedUpdate and the handlers stop
        // touching them. Nothing in this class sets it back to false. The jump button is hidden,
        // not destroyed.
        isBusy = true;
        DestroyObject(positionPanel.gameObject);
        DestroyObject(itemSkillPanel.gameObject);
        DestroyObject(emotionPanel.gameObject);
        DestroyObject(announcerPanel.gameObject);
        DestroyObject(miniMapPanel.gameObject);
        jumpButton.gameObject.SetActive(false);
    }


    private void FixedUpdate()
    {
        if (isBusy) return;
        // Skips refreshing until the playground has a main player control.
        if (myPlayerControl == null) return;

        positionPanel.Refresh();
        itemSkillPanel.Refresh();
        miniMapPanel.Refresh();
    }

    private void jumpButtonClicked()
    {
        if (isBusy) return;
        playgroundControl.PlayerActionFire();
    }

    private void itemButtonClicked()
    {
        if (isBusy) return;
        playgroundControl.PlayerItemFire();
    }

    private void SkillButtonClicked()
    {
        if (isBusy) return;
        playgroundControl.PlayerUseSkill();
    }

    /// <summary>
    /// Emotions the clicked.
    /// </summary>
    /// <param name="emotionId">Emotion identifier.</param>
    private void emotionClicked(int emotionId)
    {
        if (isBusy) return;
        playgroundControl.PlayerEmotionSend(emotionId);
    }


    public override void OnButtonEvent(Button button, ButtonEventId buttonEventId, TouchEvent touchEvent)
    {
        if (isBusy) return;
        if (myPlayerControl == null) return;

        // Actions fire on touch down, not on release; every button is also offered to the
        // item/skill panel and the emotion panel.
        if (buttonEventId == ButtonEventId.DOWN)
        {
            if (button == jumpButton) jumpButtonClicked();
            itemSkillPanel.OnTouchDown(button);
            emotionPanel.OnTouchDown(button);
        }

        // The base handler runs for every event, including the handled downs.
        base.OnButtonEvent(button, buttonEventId, touchEvent);
    }

    public void AddAnnouncerEvent(Data.PlayerItemData itemData, Player defenser)
    {
        if (isBusy) return;

        // The null checks cover a panel that is absent or has been destroyed.
        if (announcerPanel != null)
        {
            announcerPanel.AddEvent(itemData, defenser);
        }
    }

    public void AddMiniMapEvent(Player player, MiniMapEvent miniMapEvent)
    {
        if (isBusy) return;

        if (miniMapPanel != null)
        {
            miniMapPanel.AddEvent(player, miniMapEvent);
        }
    }
}
