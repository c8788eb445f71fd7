// Stand-in for the iTween plug-in, which can't be had here. Each tween is an iTween component on its target
// that really tweens over the frames; callbacks are delegates ("onupdate" an Action<object>, "oncomplete" an
// Action).
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeOutExpo, easeInOutQuad }
    public enum LoopType { none, loop, pingPong }

    Hashtable args;
    float elapsed;
    bool stopped, reverse;
    Vector3 moveFrom, moveTo;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        // An unpaired trailing argument is dropped; iTween instead logs an error for an odd count.
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args); }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        iTween tween = Launch(target, args);
        // Only x, y and z set the goal; a position or path argument, which iTween accepts, is
        // ignored.
        bool local = args.ContainsKey("islocal") && (bool)args["islocal"];
        tween.moveFrom = local ? target.transform.localPosition : target.transform.position;
        tween.moveTo = tween.moveFrom;
        if (args.ContainsKey("x")) tween.moveTo.x = Convert.ToSingle(args["x"]);
        if (args.ContainsKey("y")) tween.moveTo.y = Convert.ToSingle(args["y"]);
        if (args.ContainsKey("z")) tween.moveTo.z = Convert.ToSingle(args["z"]);
    }

    public static void Stop(GameObject target)
    {
        foreach (iTween tween in target.GetComponents<iTween>())
        {
            tween.stopped = true;
            Destroy(tween);
        }
    }

    static iTween Launch(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.args = args;
        return tween;
    }

    T Arg<T>(string key, T missing) { return args.ContainsKey(key) ? (T)args[key] : missing; }

    void Update()
    {
        if (stopped) return;
        elapsed += Time.deltaTime;
        // Any delay argument is ignored, so tweens start at once, unlike iTween, which waits it
        // out.
        float time = Convert.ToSingle(Arg<object>("time", 1f));
        float percent = time <= 0f ? 1f : Mathf.Clamp01(elapsed / time);
        float eased = Ease(Arg("easetype", EaseType.easeOutExpo), reverse ? 1f - percent : percent);
        if (args.ContainsKey("from"))
        {
            float from = Convert.ToSingle(args["from"]), to = Convert.ToSingle(args["to"]);
            Action<object> onupdate = Arg<Action<object>>("onupdate", null);
            if (onupdate != null) onupdate(from + (to - from) * eased);
        }
        else
        {
            Vector3 position = moveFrom + (moveTo - moveFrom) * eased;
            if (Arg("islocal", false)) transform.localPosition = position; else transform.position = position;
        }
        if (percent < 1f) return;
        LoopType loop = Arg("looptype", LoopType.none);
        if (loop == LoopType.none)
        {
            stopped = true;
            Destroy(this);
            Action oncomplete = Arg<Action>("oncomplete", null);
            if (oncomplete != null) oncomplete();
        }
        else
        {
            elapsed = 0f;
            if (loop == LoopType.pingPong) reverse = !reverse;
        }
    }

    static float Ease(EaseType type, float t)
    {
        switch (type)
        {
            case EaseType.linear: return t;
            case EaseType.easeInOutQuad: return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
            default: return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
        }
    }
}
