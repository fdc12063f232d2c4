// Stand-in for the iTween tween library: a small working replacement of MoveTo and ScaleTo. After
// "delay", over "time" seconds of scaled time, it moves (or scales) the axes given in "x", "y" and
// "z" to their values, linearly, ending exactly on them; a newer tween of the same kind on an
// object replaces the older one.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { easeOutSine }

    bool scale, local;
    Hashtable args;
    float elapsed, delay, time;
    Vector3 from;
    bool begun;

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, false); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, true); }

    static void Launch(GameObject target, Hashtable args, bool scale)
    {
        foreach (var old in target.GetComponents<iTween>())
            if (old.scale == scale) { old.enabled = false; Destroy(old); }
        var tween = target.AddComponent<iTween>();
        tween.scale = scale;
        tween.args = args;
        tween.local = args["islocal"] is true;
        tween.delay = Get(args, "delay", 0);
        tween.time = Get(args, "time", 1);
    }

    static float Get(Hashtable args, string key, float otherwise) { return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise; }

    Vector3 Current
    {
        get { return scale ? transform.localScale : local ? transform.localPosition : transform.position; }
        set
        {
            if (scale) transform.localScale = value;
            else if (local) transform.localPosition = value;
            else transform.position = value;
        }
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed < delay) return;
        if (!begun) { begun = true; from = Current; }
        float k = time <= 0 ? 1 : Math.Min(1, (elapsed - delay) / time);
        Current = new Vector3(from.x + (Get(args, "x", from.x) - from.x) * k, from.y + (Get(args, "y", from.y) - from.y) * k, from.z + (Get(args, "z", from.z) - from.z) * k);
        if (k < 1) return;
        enabled = false;
        Destroy(this);
    }
}
