// Stand-in for iTween (outside library, global namespace): iTween.Hash, MoveTo, RotateAdd, ValueTo,
// EaseType, LoopType. Each tween is an iTween component on the target GameObject that runs over
// frames (Update, Time.deltaTime), applies the eased value and calls back by message.

using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Runs each tween as a component added to the target, which waits out any delay and then, frame by
/// frame, eases a move, an added rotation or a plain float from start to end, sending onstart,
/// onupdate and oncomplete by SendMessage. This stub has only three ease types and no pingPong
/// loop, both of which iTween offers.
/// </summary>
public class iTween : MonoBehaviour
{
    public enum EaseType { easeInExpo, easeOutExpo, linear }

    public enum LoopType { none, loop }

    // Defaults of a tween when the hash names no value.
    const float DefaultTime = 1f;
    const EaseType DefaultEase = EaseType.easeOutExpo;

    enum Kind { Move, Rotate, Value }
    enum Method { To, Add }

    // ---- public statics (the calls src/ makes) ----

    /// <summary>Builds the argument table from alternating key/value pairs (keys lower-cased).</summary>
    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable(args.Length / 2);
        // An odd count yields an empty table here; iTween's Hash logs the error and returns null.
        if (args.Length % 2 != 0)
        {
            Debug.LogError("iTween.Hash: an odd number of arguments (keys and values must come in pairs).");
            return table;
        }
        for (int i = 0; i < args.Length; i += 2)
        {
            string key = args[i] as string;
            if (key == null)
            {
                Debug.LogError("iTween.Hash: key at position " + i + " is not a string.");
                continue;
            }
            // A repeated key keeps its last value here, whereas iTween's Hash adds each pair with
            // Hashtable.Add, which throws on a duplicate key.
            table[key.ToLowerInvariant()] = args[i + 1];
        }
        return table;
    }

    /// <summary>Moves the target to "position" or to "x"/"y"/"z" (world space).</summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, args, Kind.Move, Method.To);
    }

    /// <summary>Adds "amount" or "x"/"y"/"z" degrees to the target's rotation ("space", default Self).</summary>
    public static void RotateAdd(GameObject target, Hashtable args)
    {
        Launch(target, args, Kind.Rotate, Method.Add);
    }

    /// <summary>Sends "onupdate" each frame with a float going "from" -> "to".</summary>
    public static void ValueTo(GameObject target, Hashtable args)
    {
        if (args == null || !args.ContainsKey("from") || !args.ContainsKey("to"))
        {
            Debug.LogError("iTween.ValueTo needs \"from\" and \"to\".");
            return;
        }
        // A missing onupdate only logs here and the tween still runs; iTween's ValueTo logs and
        // starts no tween.
        if (!args.ContainsKey("onupdate"))
        {
            Debug.LogError("iTween.ValueTo needs \"onupdate\" to have any effect.");
        }
        Launch(target, args, Kind.Value, Method.To);
    }

    static void Launch(GameObject target, Hashtable args, Kind kind, Method method)
    {
        if (target == null)
        {
            Debug.LogError("iTween: the target GameObject is null.");
            return;
        }
        Hashtable copy = args != null ? new Hashtable(args) : new Hashtable();
        iTween tween = target.AddComponent<iTween>();
        tween.Setup(copy, kind, method);
    }

    // ---- one tween ----

    Hashtable tweenArgs;
    Kind kind;
    Method method;
    bool configured;

    public string tweenName;

    float duration = DefaultTime;
    float delay;
    bool useSpeed;
    float speed;
    EaseType easeType = DefaultEase;
    LoopType loopType = LoopType.none;

    bool tweenStarted;
    bool finished;
    float delayLeft;
    float runningTime;

    // move
    Vector3 moveFrom, moveTo;
    // rotate
    bool rotateInWorld;
    Vector3 rotateAmount;
    Quaternion rotateStart;
    // value
    float valueFrom, valueTo;

    void Setup(Hashtable args, Kind kind, Method method)
    {
        this.tweenArgs = args;
        this.kind = kind;
        this.method = method;

        tweenName = args["name"] as string;
        if (args.ContainsKey("speed"))
        {
            useSpeed = true;
            speed = ToFloat(args["speed"], 0f);
        }
        if (args.ContainsKey("time"))
        {
            useSpeed = false;
            duration = ToFloat(args["time"], DefaultTime);
        }
        delay = ToFloat(args["delay"], 0f);
        delayLeft = delay;
        easeType = ToEase(args["easetype"]);
        loopType = ToLoop(args["looptype"]);
        configured = true;
    }

    void Update()
    {
        if (!configured || finished)
        {
            return;
        }

        float dt = Time.deltaTime;

        if (!tweenStarted)
        {
            if (delayLeft > 0f)
            {
                delayLeft -= dt;
                if (delayLeft > 0f)
                {
                    return;
                }
                // the rest of this frame's time after the delay counts towards the tween
                dt = -delayLeft;
                delayLeft = 0f;
            }
            Begin();
            if (finished)
            {
                return;
            }
        }

        runningTime += dt;
        // a tiny margin so that summed frame times (1/30 + 1/30 + ...) end on the frame they should
        if (runningTime >= duration - 1e-5f)
        {
            Finish();
        }
        else
        {
            Apply(runningTime / duration);
            SendUpdate();
        }
    }

    /// <summary>Reads the start values, ends older tweens of the same sort on this object, calls onstart.</summary>
    void Begin()
    {
        tweenStarted = true;
        Capture();
        if (finished)
        {
            return;
        }
        EndConflictingTweens();

        if (useSpeed)
        {
            float distance = Distance();
            duration = speed > 0f ? distance / speed : 0f;
        }
        if (duration < 0f)
        {
            duration = 0f;
        }

        Callback("onstart", "onstarttarget", "onstartparams", null, false);
        if (this == null || finished)
        {
            return;
        }

        if (duration <= 0f)
        {
            Finish();
            return;
        }
        Apply(0f);
        SendUpdate();
    }

    void EndConflictingTweens()
    {
        iTween[] others = gameObject.GetComponents<iTween>();
        foreach (iTween other in others)
        {
            if (other == null || other == this)
            {
                continue;
            }
            if (other.tweenStarted && !other.finished && other.kind == kind && other.method == method)
            {
                other.finished = true;
                Destroy(other);
            }
        }
    }

    void Capture()
    {
        switch (kind)
        {
            case Kind.Move:
                moveFrom = transform.position;
                moveTo = moveFrom;
                if (tweenArgs.ContainsKey("position"))
                {
                    object p = tweenArgs["position"];
                    if (p is Transform)
                    {
                        Transform t = (Transform)p;
                        moveTo = t.position;
                    }
                    else if (p is Vector3)
                    {
                        moveTo = (Vector3)p;
                    }
                }
                if (tweenArgs.ContainsKey("x")) moveTo.x = ToFloat(tweenArgs["x"], moveTo.x);
                if (tweenArgs.ContainsKey("y")) moveTo.y = ToFloat(tweenArgs["y"], moveTo.y);
                if (tweenArgs.ContainsKey("z")) moveTo.z = ToFloat(tweenArgs["z"], moveTo.z);
                break;

            case Kind.Rotate:
                rotateInWorld = IsWorldSpace(tweenArgs["space"]);
                rotateAmount = Vector3.zero;
                if (tweenArgs["amount"] is Vector3)
                {
                    rotateAmount = (Vector3)tweenArgs["amount"];
                }
                if (tweenArgs.ContainsKey("x")) rotateAmount.x = ToFloat(tweenArgs["x"], 0f);
                if (tweenArgs.ContainsKey("y")) rotateAmount.y = ToFloat(tweenArgs["y"], 0f);
                if (tweenArgs.ContainsKey("z")) rotateAmount.z = ToFloat(tweenArgs["z"], 0f);
                rotateStart = rotateInWorld ? transform.rotation : transform.localRotation;
                break;

            case Kind.Value:
                valueFrom = ToFloat(tweenArgs["from"], 0f);
                valueTo = ToFloat(tweenArgs["to"], 0f);
                break;
        }
    }

    float Distance()
    {
        switch (kind)
        {
            case Kind.Move:
                return Vector3.Distance(moveFrom, moveTo);
            case Kind.Rotate:
                return rotateAmount.magnitude;
            default:
                return Math.Abs(valueTo - valueFrom);
        }
    }

    void Finish()
    {
        Apply(1f);
        SendUpdate();
        if (this == null || finished)
        {
            return;
        }

        if (loopType == LoopType.none)
        {
            finished = true;
            Callback("oncomplete", "oncompletetarget", "oncompleteparams", null, false);
            Destroy(this);
            return;
        }

        Callback("oncomplete", "oncompletetarget", "oncompleteparams", null, false);
        if (this == null || finished)
        {
            return;
        }
        // the next cycle keeps the time that ran past the end of this one
        runningTime = Math.Max(0f, runningTime - duration);
        if (runningTime >= duration)
        {
            runningTime = 0f;
        }
        Apply(runningTime / duration);
    }

    /// <summary>Applies the tween at progress <paramref name="t"/> (0..1).</summary>
    void Apply(float t)
    {
        float e = Ease(easeType, t);

        switch (kind)
        {
            case Kind.Move:
                transform.position = LerpVector3(moveFrom, moveTo, e);
                break;

            case Kind.Rotate:
                Quaternion add = Quaternion.Euler(rotateAmount.x * e, rotateAmount.y * e, rotateAmount.z * e);
                if (rotateInWorld) transform.rotation = add * rotateStart;
                else transform.localRotation = rotateStart * add;
                break;

            case Kind.Value:
                currentValue = valueFrom + (valueTo - valueFrom) * e;
                break;
        }
    }

    float currentValue;

    void SendUpdate()
    {
        if (kind == Kind.Value)
        {
            Callback("onupdate", "onupdatetarget", null, currentValue, true);
        }
        else
        {
            Callback("onupdate", "onupdatetarget", "onupdateparams", null, false);
        }
    }

    /// <summary>Sends the message named by <paramref name="nameKey"/> to its target (default: this GameObject).</summary>
    void Callback(string nameKey, string targetKey, string paramsKey, object value, bool useValue)
    {
        if (!tweenArgs.ContainsKey(nameKey))
        {
            return;
        }
        object callback = tweenArgs[nameKey];
        object arg = useValue ? value : (paramsKey != null ? tweenArgs[paramsKey] : null);

        if (callback is string)
        {
            GameObject receiver = tweenArgs[targetKey] as GameObject;
            if (receiver == null)
            {
                if (tweenArgs[targetKey] is Component)
                {
                    receiver = ((Component)tweenArgs[targetKey]).gameObject;
                }
                else
                {
                    receiver = gameObject;
                }
            }
            if (receiver == null)
            {
                return;
            }
            receiver.SendMessage((string)callback, arg, SendMessageOptions.DontRequireReceiver);
        }
    }

    // ---- values ----

    static Vector3 LerpVector3(Vector3 a, Vector3 b, float e)
    {
        return new Vector3(a.x + (b.x - a.x) * e, a.y + (b.y - a.y) * e, a.z + (b.z - a.z) * e);
    }

    // ---- argument parsing ----

    static float ToFloat(object v, float fallback)
    {
        if (v == null) return fallback;
        try
        {
            return Convert.ToSingle(v, System.Globalization.CultureInfo.InvariantCulture);
        }
        catch (Exception)
        {
            return fallback;
        }
    }

    static EaseType ToEase(object v)
    {
        return v is EaseType ? (EaseType)v : DefaultEase;
    }

    static LoopType ToLoop(object v)
    {
        return v is LoopType ? (LoopType)v : LoopType.none;
    }

    static bool IsWorldSpace(object v)
    {
        if (v == null) return false;
        return string.Equals(v.ToString(), "World", StringComparison.OrdinalIgnoreCase);
    }

    // ---- easing: progress p in 0..1 -> eased fraction (0 at p=0, 1 at p=1) ----

    static float Ease(EaseType type, float p)
    {
        if (p <= 0f) return 0f;
        if (p >= 1f) return 1f;
        switch (type)
        {
            case EaseType.easeInExpo: return (float)Math.Pow(2, 10 * p - 10);
            case EaseType.easeOutExpo: return (float)(1 - Math.Pow(2, -10 * p));
            default: return p;
        }
    }
}
