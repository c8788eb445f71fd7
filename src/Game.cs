/*
 * Starts the game from a scene object. Awake stores the instance, creates each controller on its
 * own new GameObject and links them to the activity, then runs activity.Setup and opens the
 * landing view. The static accessors all read _instance, so they can only be used after this Awake
 * has run.
 */
using UnityEngine;

/// <summary>
/// The start of the game, on the root object of the scene "Main". It makes the scene's
/// controllers and joins them, sets up the activity and opens the landing view. It also answers
/// the game's static accessors.
/// </summary>
public class Game : MonoBehaviour
{
    static Game _instance;

    Activity activity;
    readonly RuntimeData _runtimeData = new RuntimeData();
    readonly Database _database = new Database();

    public static RuntimeData runtimeData
    {
        get { return _instance._runtimeData; }
    }

    public static Database database
    {
        get { return _instance._database; }
    }

    public static ConfigData Config
    {
        get { return RSProductionData.Get().configData; }
    }

    public static Activity GetActivity()
    {
        return _instance.activity;
    }

    public static ActivityCamera GetActivityCamera()
    {
        return GetActivity().activityCamera;
    }

    public static ActivityCamera GetDialogCamera()
    {
        return GetActivity().dialogCamera;
    }

    public static BaseCamera GetBaseCamera()
    {
        return GetActivity().baseCamera;
    }

    void Awake()
    {
        _instance = this;

        // The activity is created first because the next line parents a controller under its
        // platformCameraContainer_T.
        activity = Add<Activity>("Activity", transform);
        activity.characterPlatformControl = Add<CharacterPlatformControl>("CharacterPlatformControl", activity.platformCameraContainer_T);
        // A null parent leaves the ads controller at the scene root.
        AdsController adsController = Add<AdsController>("AdsController", null);
        GameObject ads = adsController.gameObject;
        // The three ad services are added to the controller's own object, in this order.
        adsController.serviceList.AddRange(new AdsService[] { ads.AddComponent<AdmobService>(), ads.AddComponent<UnityAdsService>(), ads.AddComponent<SupersonicService>() });
        activity.playgroundControl = Add<PlaygroundControl>("PlaygroundControl", transform);
        Add<DebuggerCommands>("DebuggerCommands", transform);
        Add<GameEffects>("GameEffects", transform);

        // Setup runs only after the character platform and playground controls are attached.
        activity.Setup();
        ViewController.SwitchView(ViewIndex.LANDING);
    }

    /// <summary>
    /// Makes a named GameObject under parent and returns the new component of type T.
    /// </summary>
    static T Add<T>(string name, Transform parent) where T : Component
    {
        GameObject obj = new GameObject(name);
        obj.transform.parent = parent;
        return obj.AddComponent<T>();
    }
}
