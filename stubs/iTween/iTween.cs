// Replacement for the iTween animation library, written from the scripts' calls: move, scale and
// rotate tweens over seconds of game time, with the members the scripts use and no others.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Each tween is a component on the object it animates, so it runs in the engine's frames and
/// pauses while that object is not live. A new tween of the same kind replaces the running one.
/// </summary>
public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInOutSine }

    enum Kind { Move, Scale, Rotate }

    Kind kind;
    string tweenName, onComplete;
    GameObject onCompleteTarget;
    EaseType easeType;
    float duration, elapsed;
    Action<float> apply;

    /// <summary>Key and value pairs; keys are read without regard to case.</summary>
    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    /// <summary>To the world position.</summary>
    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        Vector3 from = target.transform.position;
        Launch(target, Kind.Move, Hash("time", time), t => target.transform.position = Lerp(from, position, t));
    }

    /// <summary>By the amount along the object's own axes.</summary>
    public static void MoveBy(GameObject target, Vector3 amount, float time)
    {
        Transform tr = target.transform;
        Vector3 from = tr.localPosition, end = tr.position + tr.rotation * amount;
        Vector3 to = tr.parent == null ? end : tr.parent.InverseTransformPoint(end);
        Launch(target, Kind.Move, Hash("time", time), t => tr.localPosition = Lerp(from, to, t));
    }

    public static void ScaleTo(GameObject target, Vector3 scale, float time) =>
        ScaleTo(target, Hash("scale", scale, "time", time));

    /// <summary>The local scale to args["scale"].</summary>
    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Vector3 from = target.transform.localScale, to = (Vector3)args["scale"];
        Launch(target, Kind.Scale, args, t => target.transform.localScale = Lerp(from, to, t));
    }

    /// <summary>To the world Euler angles.</summary>
    public static void RotateTo(GameObject target, Vector3 rotation, float time)
    {
        Quaternion from = target.transform.rotation, to = Quaternion.Euler(rotation);
        Launch(target, Kind.Rotate, Hash("time", time), t => target.transform.rotation = t >= 1 ? to : Quaternion.Slerp(from, to, t));
    }

    public static void RotateBy(GameObject target, Vector3 amount, float time) =>
        RotateBy(target, Hash("amount", amount, "time", time));

    /// <summary>By args["amount"] in whole turns (0.25 is 90 degrees) about the object's own axes.</summary>
    public static void RotateBy(GameObject target, Hashtable args)
    {
        Quaternion from = target.transform.localRotation;
        Vector3 degrees = (Vector3)args["amount"] * 360;
        Launch(target, Kind.Rotate, args, t => target.transform.localRotation = from * Quaternion.Euler(degrees * t));
    }

    /// <summary>Ends every tween on the object, without its oncomplete.</summary>
    public static void Stop(GameObject target)
    {
        foreach (iTween tween in target.GetComponents<iTween>()) Destroy(tween);
    }

    public static void StopByName(string name)
    {
        foreach (MonoBehaviour b in Engine.behaviours.ToArray())
            if (b is iTween tween && tween.tweenName == name) Destroy(tween);
    }

    static Vector3 Lerp(Vector3 from, Vector3 to, float t) => t >= 1 ? to : Vector3.Lerp(from, to, t);

    static void Launch(GameObject target, Kind kind, Hashtable args, Action<float> apply)
    {
        foreach (iTween running in target.GetComponents<iTween>())
            if (running.kind == kind) Destroy(running);
        float time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
        string onComplete = args["oncomplete"] as string;
        GameObject onCompleteTarget = args["oncompletetarget"] as GameObject ?? target;
        if (time <= 0)
        {
            apply(1);
            if (onComplete != null) onCompleteTarget.SendMessage(onComplete);
            return;
        }
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.apply = apply;
        tween.duration = time;
        tween.easeType = args["easetype"] is EaseType e ? e : EaseType.linear;
        tween.onComplete = onComplete;
        tween.onCompleteTarget = onCompleteTarget;
        tween.tweenName = args["name"] as string;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed < duration - 1e-4f)
        {
            float t = elapsed / duration;
            apply(easeType == EaseType.easeInOutSine ? (float)(1 - Math.Cos(Math.PI * t)) / 2 : t);
            return;
        }
        apply(1);
        Destroy(this);
        if (onComplete != null) onCompleteTarget.SendMessage(onComplete);
    }
}
