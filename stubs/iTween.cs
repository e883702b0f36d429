// Stand-in for iTween, the tweening library: a working replacement of Hash, ScaleTo, PunchScale
// (looping until Stop) and Stop, changing localScale over time.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum LoopType { none, loop, pingPong }

    Vector3 from, to;
    float time, elapsed;
    bool punch, loop;

    public static Hashtable Hash(params object[] args)
    {
        var h = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    public static void ScaleTo(GameObject target, Hashtable args) { Begin(target, args, false); }
    public static void PunchScale(GameObject target, Hashtable args) { Begin(target, args, true); }

    public static void Stop(GameObject target)
    {
        foreach (var t in target.components.OfType<iTween>().ToArray())
        {
            t.enabled = false;
            Destroy(t);
        }
    }

    static void Begin(GameObject target, Hashtable args, bool punch)
    {
        var s = target.transform.localScale;
        var t = target.AddComponent<iTween>();
        t.from = s;
        t.to = punch ? new Vector3(Arg(args, "x", 0), Arg(args, "y", 0), Arg(args, "z", 0)) : new Vector3(Arg(args, "x", s.x), Arg(args, "y", s.y), Arg(args, "z", s.z));
        t.time = Arg(args, "time", 1);
        t.punch = punch;
        t.loop = args.ContainsKey("looptype") && (LoopType)args["looptype"] == LoopType.loop;
    }

    static float Arg(Hashtable args, string key, float fallback) { return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback; }

    void Update()
    {
        elapsed += Time.deltaTime;
        float p = Mathf.Clamp(elapsed / time, 0, 1);
        // A punch swings out by the amount and settles back; ScaleTo moves straight to the target.
        transform.localScale = punch ? from + to * ((float)Math.Sin(p * Math.PI * 2) * (1 - p)) : from + (to - from) * p;
        if (p < 1) return;
        if (loop) elapsed = 0;
        else Destroy(this);
    }
}
