// Stand-in for the iTween tweening plugin: MoveTo, ScaleTo and PunchScale really move or scale the
// object over "time" after "delay" (linear easing), then send "oncomplete" to "oncompletetarget"
// (or the tweened object). Like iTween, each tween is a component on the tweened object.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { easeInBack, easeOutBack, easeOutBounce, easeInOutBounce, easeInOutElastic }
    public enum LoopType { none }

    Hashtable args;
    string kind;
    float elapsed;
    bool running;
    Vector3 from;

    public static Hashtable Hash(params object[] pairs)
    {
        Hashtable h = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i + 1 < pairs.Length; i += 2) h[pairs[i]] = pairs[i + 1];
        return h;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args); }
    public static void PunchScale(GameObject target, Hashtable args) { Launch(target, "punch", args); }

    static void Launch(GameObject target, string kind, Hashtable args)
    {
        iTween t = target.AddComponent<iTween>();
        t.kind = kind;
        t.args = args;
    }

    float Arg(string key, float fallback) { return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback; }

    Vector3 Current
    {
        get { return kind == "move" ? transform.position : transform.localScale; }
        set { if (kind == "move") transform.position = value; else transform.localScale = value; }
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float delay = Arg("delay", 0), time = Arg("time", 1);
        if (elapsed < delay) return;
        if (!running)
        {
            running = true;
            from = Current;
        }
        float f = time <= 0 ? 1 : Mathf.Clamp((elapsed - delay) / time, 0, 1);
        Vector3 end = kind == "punch" ? from : new Vector3(Arg("x", from.x), Arg("y", from.y), Arg("z", from.z));
        Vector3 value = from + (end - from) * f;
        // The punch here is a single sine bump that ignores any z amount, unlike iTween, whose
        // punch also acts on z.
        if (kind == "punch" && f < 1) value = from + new Vector3(Arg("x", 0), Arg("y", 0), 0) * (float)Math.Sin(Math.PI * f);
        Current = value;
        if (f < 1) return;
        Destroy(this);
        if (args.ContainsKey("oncomplete"))
        {
            GameObject target = args["oncompletetarget"] as GameObject ?? gameObject;
            target.SendMessage((string)args["oncomplete"]);
        }
    }
}
