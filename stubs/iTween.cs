// Stand-in for the iTween tween library, only what the game calls (Hash, MoveTo, RotateTo,
// EaseType.linear): a component that moves or turns its object frame by frame with
// Time.deltaTime and then sends "oncomplete". Written from the game's calls; not iTween's code.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear }

    bool rotate, done;
    Vector3 from, to;
    float duration, elapsed;
    string oncomplete;
    GameObject oncompletetarget;

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args) => Begin(target, args, false);
    /// <summary>x, y, z are Euler degrees; the turn takes the short way.</summary>
    public static void RotateTo(GameObject target, Hashtable args) => Begin(target, args, true);

    static void Begin(GameObject target, Hashtable args, bool rotate)
    {
        foreach (iTween old in target.components.OfType<iTween>().Where(t => t.rotate == rotate).ToList())
        {
            old.done = true;
            Destroy(old);
        }
        Vector3 from = rotate ? target.transform.eulerAngles : target.transform.position;
        float Axis(string key, float start)
        {
            if (!args.Contains(key)) return start;
            float end = Convert.ToSingle(args[key]);
            return rotate ? start + ((end - start) % 360 + 540) % 360 - 180 : end;
        }
        Vector3 to = new Vector3(Axis("x", from.x), Axis("y", from.y), Axis("z", from.z));
        var tween = target.AddComponent<iTween>();
        tween.rotate = rotate;
        tween.from = from;
        tween.to = to;
        tween.duration = args.Contains("speed") ? (to - from).magnitude / Convert.ToSingle(args["speed"])
            : args.Contains("time") ? Convert.ToSingle(args["time"]) : 1;
        tween.oncomplete = args["oncomplete"] as string;
        tween.oncompletetarget = args["oncompletetarget"] as GameObject ?? target;
    }

    void Update()
    {
        if (done) return;
        elapsed += Time.deltaTime;
        float k = duration > 0 ? Mathf.Clamp01(elapsed / duration) : 1;
        Vector3 now = Vector3.Lerp(from, to, k);
        if (rotate) transform.eulerAngles = now; else transform.position = now;
        if (k < 1) return;
        done = true;
        Destroy(this);
        if (oncomplete != null) oncompletetarget.SendMessage(oncomplete);
    }
}
