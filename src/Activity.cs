/*
 * Acts as a scene-level hub. The camera, touch manager and analytics properties each build their
 * object from a prefab on first read and cache it. Setup reads these properties, so that is where
 * most of them get created; it then prepares the overlay and idle handler, logs launch analytics
 * and starts ads. Button events are passed to the three controllers. Web pages open in a single
 * replaceable web view that carries session query parameters, and callers can schedule delayed
 * actions through coroutines.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class Activity : iMono
{

    public Transform baseCameraContainer_T;
    public Transform activityCameraContainer_T;
    public Transform platformCameraContainer_T;
    public Transform dialogCameraContainer_T;
    public Transform buyAssetCameraContainer_T;

    /// <summary>
    /// These fields stay null until the matching property below first runs.
    /// </summary>
    ActivityCamera _activityCamera;
    ActivityCamera _platformCamera;
    ActivityCamera _dialogCamera;
    ActivityCamera _buyAssetCamera;

    BaseCamera _baseCamera;

    TouchManager _touchManager;

    public PlaygroundControl playgroundControl;
    public TutorialPlaygroundControl tutorialPlaygroundControl;
    public CharacterPlatformControl characterPlatformControl;

    public Transform viewLayer_T;
    public Transform hudController_T;
    public UniWebView uniWebView;
    public IdleHandler idleHandler;
    public tk2dSlicedSprite staticOverlaySprite;
    public Transform overlayContainer_T;
    public Canvas overlayCanvas;

    public GameObject GoogleAnalyticsPrefab;
    GoogleAnalyticsV4 _googleAnalytics;

    public GameObject uniWebViewObject_Prefab;

    /// <summary>
    /// Camera depths set the draw order. Base is drawn first at -99, then activity and platform at
    /// 40, buy-asset at 50 and dialog last at 60, so a higher depth draws on top. Unity's null
    /// check also treats a destroyed camera as null, so it would be loaded again.
    /// </summary>
    public ActivityCamera activityCamera {
        get {
            if (_activityCamera == null) {
                _activityCamera = PrefabLoader.Load<ActivityCamera>(PrefabID.ActivityCamera_Prefab, activityCameraContainer_T);
                _activityCamera.GetComponent<Camera>().depth = 40;
            }

            return _activityCamera;
        }
    }

    public ActivityCamera platformCamera {
        get {
            if (_platformCamera == null) {
                _platformCamera = PrefabLoader.Load<ActivityCamera>(PrefabID.ActivityCamera_Prefab, platformCameraContainer_T);
                _platformCamera.GetComponent<Camera>().depth = 40;
            }

            return _platformCamera;
        }
    }

    public ActivityCamera dialogCamera {
        get {
            if (_dialogCamera == null) {
                _dialogCamera = PrefabLoader.Load<ActivityCamera>(PrefabID.ActivityCamera_Prefab, dialogCameraContainer_T);
                _dialogCamera.GetComponent<Camera>().depth = 60;
            }

            return _dialogCamera;
        }
    }

    public ActivityCamera buyAssetCamera {
        get {
            if (_buyAssetCamera == null) {
                _buyAssetCamera = PrefabLoader.Load<ActivityCamera>(PrefabID.ActivityCamera_Prefab, buyAssetCameraContainer_T);
                _buyAssetCamera.GetComponent<Camera>().depth = 50;
            }

            return _buyAssetCamera;
        }
    }

    public BaseCamera baseCamera {
        get {
            if (_baseCamera == null) {
                _baseCamera = PrefabLoader.Load<BaseCamera>(PrefabID.BaseCamera_Prefab, baseCameraContainer_T);
                _baseCamera.GetComponent<Camera>().depth = -99;

            }

            return _baseCamera;
        }
    }

    TouchManager touchManager {
        get {
            if (_touchManager == null) {
                _touchManager = PrefabLoader.Load<TouchManager>(PrefabID.TouchManager_Prefab, transform);
            }

            return _touchManager;
        }
    }

    /// <summary>
    /// Reading each camera and the touch manager here also creates them. SetupOverlay runs after
    /// the cameras are set up. Each call replaces idleHandler with a new instance.
    /// </summary>
    public void Setup() {
        RSProductionData.Get();
        activityCamera.Setup();
        dialogCamera.Setup();
        buyAssetCamera.Setup();
        baseCamera.Setup();
        touchManager.Setup();

        characterPlatformControl.Setup();

        SetupOverlay();
        idleHandler = new IdleHandler();

        SetGAEvent(GoogleAnalyticsEventCategory.GameAccess, "Launch"); //GA Event
        SetGAScreen(GoogleAnalyticsScreen.LANDING); //GA Screen

        InitAdsController();
    }

    public void OpenURL(string url, Action onClose = null, Action<UniWebViewMessage> onReceivedMessage = null) {
        Uri uri = new Uri(url);

        url += (string.IsNullOrEmpty(uri.Query) ? "?" : "&") + "uid=" + PPs.userData.currentUid + "&session=" + PPs.userData.currentSession + "&lang=" + PPs.baseData.playerSetting_LanguageKey + "&w=" + Game.GetActivityCamera().canvasResolution.x + "&h=" + Game.GetActivityCamera().canvasResolution.y;

        // Any earlier view is destroyed first, so the field tracks only the newest one. Unity
        // finishes the destruction at the end of the frame.
        if (uniWebView != null) {
            DestroyObject(uniWebView.gameObject);
        }
        uniWebView = Instantiate(uniWebViewObject_Prefab).GetComponent<UniWebView>();
        // Both handlers only forward to the optional callbacks, and a null callback is simply
        // skipped.
        uniWebView.OnReceivedMessage += (webview, message) => {
            if (onReceivedMessage != null) {
                onReceivedMessage(message);
            }
        };

        uniWebView.OnWebViewShouldClose += (webView) => {
            if (onClose != null) {
                onClose();
            }

            // This returns true for every close request, after onClose has run.
            return true;
        };

        // On a failed load the view object is destroyed, and this handler does not call onClose.
        uniWebView.OnLoadComplete += (webView, success, errorMessage) => {
            if (success == true) {
                uniWebView.ShowToolBar(false);
            } else {
                if (uniWebView != null) {
                    DestroyObject(uniWebView.gameObject);
                }
                return;
            }
        };

        // The view shows itself when loading finishes and displays a spinner until then.
        uniWebView.autoShowWhenLoadComplete = true;
        uniWebView.url = url;
        uniWebView.bouncesEnable = true;
        uniWebView.SetShowSpinnerWhenLoading(true);
        uniWebView.Load();
    }

    /// <summary>
    /// Scales the overlay by the camera ratio and binds the canvas to that camera. It sizes the
    /// static sprite to the canvas resolution and puts it on the HUD sorting layer at order 1.
    /// </summary>
    void SetupOverlay() {
        float ratio = Game.GetActivityCamera().ratio;

        overlayContainer_T.localScale = new Vector3(ratio, ratio, ratio);
        overlayCanvas.worldCamera = Game.GetActivityCamera().GetComponent<Camera>();
        staticOverlaySprite.dimensions = new Vector2(Game.GetActivityCamera().canvasResolution.x, Game.GetActivityCamera().canvasResolution.y);

        staticOverlaySprite.GetComponent<Renderer>().sortingLayerName = DrawLayerIds.HUD.ToString();
        staticOverlaySprite.GetComponent<Renderer>().sortingOrder = 1;
    }

    /// <summary>
    /// Each of the three controllers receives every event, in this order.
    /// </summary>
    public void OnButtonEventListener(ButtonEventId buttonEventId, TouchEvent touchEvent, Button button) {
        ViewController.OnButtonEventListener(buttonEventId, touchEvent, button);
        DialogController.OnButtonEventListener(buttonEventId, touchEvent, button);
        BuyAssetController.OnButtonEventListener(buttonEventId, touchEvent, button);
    }

    /// <summary>
    /// The delay is in seconds, measured by WaitForSeconds, which follows Time.timeScale.
    /// </summary>
    public void RunDelayAction(Action action, float delay) {
        StartCoroutine(DelayAction(action, delay));
    }

    /// <summary>
    /// Any exception from the action is caught and logged.
    /// </summary>
    IEnumerator DelayAction(Action action, float delay) {
        yield return new WaitForSeconds(delay);
        try {
            action();
        } catch (Exception exception) {
            Debug.LogException(exception);
        }
    }

    /// <summary>
    /// Built on first use and parented under this object.
    /// </summary>
    GoogleAnalyticsV4 googleAnalytics {
        get {
            if (_googleAnalytics == null) {
                _googleAnalytics = Instantiate(GoogleAnalyticsPrefab).GetComponent<GoogleAnalyticsV4>();
                _googleAnalytics.gameObject.transform.parent = transform;
            }

            return _googleAnalytics;
        }
    }

    /// <summary>
    /// The label and value are sent only when both label and action are non-empty. For example,
    /// SetGAEvent(GameAccess, "Launch") sends only the category and action. Any exception is
    /// swallowed, so an analytics failure never reaches the caller.
    /// </summary>
    public void SetGAEvent(GoogleAnalyticsEventCategory category, string action, string lable = null, int value = 0) {
        try {
            EventHitBuilder eventHitBuilder = new EventHitBuilder();
            eventHitBuilder.SetEventCategory(category.ToString());

            eventHitBuilder.SetEventAction(action);

            if (!string.IsNullOrEmpty(lable) && !string.IsNullOrEmpty(action)) {
                eventHitBuilder.SetEventLabel(lable);
                eventHitBuilder.SetEventValue((long)value);
            }
            googleAnalytics.LogEvent(eventHitBuilder);
        } catch (System.Exception) {

        }
    }

    /// <summary>
    /// Unlike SetGAEvent, any exception from logging here reaches the caller.
    /// </summary>
    public void SetGAScreen(GoogleAnalyticsScreen googleAnalyticsScreen) {
        googleAnalytics.LogScreen(googleAnalyticsScreen.ToString());
    }

    /// <summary>
    /// Listeners are cleared first so repeated calls do not stack them. The first callback mutes
    /// the background music and the second calls AudioManager.UpdateBGMStats. lastShowAds starts at
    /// the current timestamp cut to an int.
    /// </summary>
    public void InitAdsController() {
        AdsController.ClearAllListener();

        AdsController.Setup(() => { AudioManager.bgm.Mute(true); }, () => { AudioManager.UpdateBGMStats(); });
        AdsController.RequestAds();

        AdsController.lastShowAds = (int)Common.timestamp;
    }

    Dictionary<ItemType, int> itemCheck = new Dictionary<ItemType, int>();
}
