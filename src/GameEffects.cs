/*
 * Holds the effect prefabs assigned on this object and exposes them through the static instance
 * set in Awake. LoadEffect instantiates a prefab under a parent and can schedule its destruction.
 * The GameObject overload goes through the Transform form, since every GameObject has a Transform.
 */
using UnityEngine;

/// <summary>
/// The scene's effect prefabs, and a loader that makes an effect under a parent.
/// </summary>
public class GameEffects : MonoBehaviour
{
    /// <summary>
    /// The setter is private, so only Awake assigns it, and the last GameEffects to wake is the one
    /// kept.
    /// </summary>
    public static GameEffects instance { get; private set; }

    public GameObject fairy_LevelUp;
    public GameObject ui_LuckyDraw_EggOpen;
    public GameObject ui_LuckyDraw_Shinning;
    public GameObject ui_LuckyDraw_FairyOut;
    public GameObject ui_LuckyDraw_OnClick;
    public GameObject shield_Active;
    public GameObject goldShield_Active;
    public GameObject shield_Blocked;
    public GameObject lightingShield;
    public GameObject speedUpBoots_Active;
    public GameObject speedUpBoots_Reforge1_Active;
    public GameObject speedUpBoots_Fire;
    public GameObject speedUpBoots_Reforge1_Fire;
    public GameObject magicArrow_Hit;
    public GameObject axe_Hit;
    public GameObject hit_Burn;
    public GameObject finalMissile_Hit;
    public GameObject manEatingFlower_Hit;
    public GameObject Lightning_Hit;
    public GameObject Lightning_Reforge1_Hit;
    public GameObject Lightning_Paralyze;
    public GameObject Lightning_Fire;
    public GameObject octopus_Up;
    public GameObject octopus_Down;
    public GameObject rodendTwins;
    public GameObject player_Run;
    public GameObject player_Jump1;
    public GameObject player_Jump2;
    public GameObject player_Landing;
    public GameObject player_Dive;
    public GameObject player_DiveSand;
    public GameObject player_ItemGet;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// An effect that destroys itself goes two seconds after it starts.
    /// </summary>
    public static T LoadEffect<T>(GameObject prefab, Transform parent, bool autoDestroy) where T : Component
    {
        T effect = Common.InstantiateAt<T>(prefab, parent);
        if (autoDestroy)
        {
            // The delayed action destroys the whole effect object, not just the returned
            // component.
            Common.RunDelayAction(() => Destroy(effect.gameObject), 2f);
        }
        return effect;
    }

    public static GameObject LoadEffect(GameObject prefab, Transform parent, bool autoDestroy)
    {
        // Transform is used as T because every instantiated GameObject has one.
        return LoadEffect<Transform>(prefab, parent, autoDestroy).gameObject;
    }
}
