using UnityEngine;
using System.Collections;

/// <summary>
/// The scene's effect prefabs. An effect is made under its parent and, when asked, removed once it
/// has played.
/// </summary>
public class GameEffects : MonoBehaviour
{
    const float EFFECT_DURATION = 3f;

    public static GameEffects instance { get; private set; }

    public GameObject fairy_LevelUp;
    public GameObject ui_LuckyDraw_EggOpen;
    public GameObject ui_LuckyDraw_Shinning;
    public GameObject ui_LuckyDraw_FairyOut;
    public GameObject ui_LuckyDraw_OnClick;

    void Awake()
    {
        instance = this;
    }

    public static GameObject LoadEffect(GameObject prefab, Transform parent, bool autoDestroy)
    {
        GameObject effect = Common.InstantiateAt<Transform>(prefab, parent).gameObject;
        if (autoDestroy)
        {
            instance.StartCoroutine(DestroyAfterPlay(effect));
        }
        return effect;
    }

    static IEnumerator DestroyAfterPlay(GameObject effect)
    {
        yield return new WaitForSeconds(EFFECT_DURATION);
        Destroy(effect);
    }
}
