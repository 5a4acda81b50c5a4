// Stand-in for iTween (outside library, global namespace): iTween.Hash, MoveTo, RotateAdd, ValueTo,
// EaseType, LoopType. Each tween is an iTween component on the target GameObject that runs over
// frames (Update, Time.deltaTime or real time), applies the eased value and calls back by message.

using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        easeInQuad, easeOutQuad, easeInOutQuad,
        easeInCubic, easeOutCubic, easeInOutCubic,
        easeInQuart, easeOutQuart, easeInOutQuart,
        easeInQuint, easeOutQuint, easeInOutQuint,
        easeInSine, easeOutSine, easeInOutSine,
        easeInExpo, easeOutExpo, easeInOutExpo,
        easeInCirc, easeOutCirc, easeInOutCirc,
        linear, spring,
        easeInBounce, easeOutBounce, easeInOutBounce,
        easeInBack, easeOutBack, easeInOutBack,
        easeInElastic, easeOutElastic, easeInOutElastic
    }

    public enum LoopType { none, loop, pingPong }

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
            table[key.ToLowerInvariant()] = args[i + 1];
        }
        return table;
    }

    /// <summary>Moves the target to "position" or to "x"/"y"/"z" (world space unless "islocal").</summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, args, Kind.Move, Method.To);
    }

    /// <summary>Adds "amount" or "x"/"y"/"z" degrees to the target's rotation ("space", default Self).</summary>
    public static void RotateAdd(GameObject target, Hashtable args)
    {
        Launch(target, args, Kind.Rotate, Method.Add);
    }

    /// <summary>Sends "onupdate" each frame with a value going "from" -> "to" (float, Vector2, Vector3, Color).</summary>
    public static void ValueTo(GameObject target, Hashtable args)
    {
        if (args == null || !args.ContainsKey("from") || !args.ContainsKey("to"))
        {
            Debug.LogError("iTween.ValueTo needs \"from\" and \"to\".");
            return;
        }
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
    bool ignoreTimeScale;

    bool tweenStarted;
    bool finished;
    bool reverse;
    float delayLeft;
    float runningTime;
    float lastRealTime;

    // move
    bool isLocal;
    Vector3 moveFrom, moveTo;
    // rotate
    bool rotateInWorld;
    Vector3 rotateAmount;
    Quaternion rotateStart;
    // value
    object valueFrom, valueTo;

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
        ignoreTimeScale = ToBool(args["ignoretimescale"]);
        isLocal = ToBool(args["islocal"]);
        lastRealTime = Time.realtimeSinceStartup;
        configured = true;
    }

    void Update()
    {
        if (!configured || finished)
        {
            return;
        }

        float dt = StepTime();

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

    float StepTime()
    {
        if (ignoreTimeScale)
        {
            float now = Time.realtimeSinceStartup;
            float d = now - lastRealTime;
            lastRealTime = now;
            return d > 0f ? d : 0f;
        }
        return Time.deltaTime;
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
            if (other.tweenStarted && !other.finished && other.kind == kind && other.method == method
                && (kind != Kind.Value || other.valueFrom.GetType() == valueFrom.GetType()))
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
                moveFrom = isLocal ? transform.localPosition : transform.position;
                moveTo = moveFrom;
                if (tweenArgs.ContainsKey("position"))
                {
                    object p = tweenArgs["position"];
                    if (p is Transform)
                    {
                        Transform t = (Transform)p;
                        moveTo = isLocal ? t.localPosition : t.position;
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
                valueFrom = NormaliseValue(tweenArgs["from"]);
                valueTo = NormaliseValue(tweenArgs["to"]);
                if (valueFrom == null || valueTo == null || valueFrom.GetType() != valueTo.GetType())
                {
                    Debug.LogError("iTween.ValueTo: \"from\" and \"to\" must be of the same type (float, Vector2, Vector3 or Color).");
                    finished = true;
                    Destroy(this);
                }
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
                if (valueFrom is float) return Math.Abs((float)valueTo - (float)valueFrom);
                if (valueFrom is Vector2) return Vector2.Distance((Vector2)valueFrom, (Vector2)valueTo);
                if (valueFrom is Vector3) return Vector3.Distance((Vector3)valueFrom, (Vector3)valueTo);
                if (valueFrom is Color)
                {
                    Color a = (Color)valueFrom, b = (Color)valueTo;
                    float dr = b.r - a.r, dg = b.g - a.g, db = b.b - a.b, da = b.a - a.a;
                    return (float)Math.Sqrt(dr * dr + dg * dg + db * db + da * da);
                }
                return 0f;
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
        if (loopType == LoopType.pingPong)
        {
            reverse = !reverse;
        }
        Apply(runningTime / duration);
    }

    /// <summary>Applies the tween at progress <paramref name="t"/> (0..1), reversed when ping-ponging back.</summary>
    void Apply(float t)
    {
        float p = reverse ? 1f - t : t;
        float e = Ease(easeType, p);

        switch (kind)
        {
            case Kind.Move:
                Vector3 pos = LerpVector3(moveFrom, moveTo, e);
                if (isLocal) transform.localPosition = pos;
                else transform.position = pos;
                break;

            case Kind.Rotate:
                Quaternion add = Quaternion.Euler(rotateAmount.x * e, rotateAmount.y * e, rotateAmount.z * e);
                if (rotateInWorld) transform.rotation = add * rotateStart;
                else transform.localRotation = rotateStart * add;
                break;

            case Kind.Value:
                currentValue = LerpValue(valueFrom, valueTo, e);
                break;
        }
    }

    object currentValue;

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

    static object NormaliseValue(object v)
    {
        if (v is float) return v;
        if (v is double || v is int || v is long || v is short || v is decimal) return Convert.ToSingle(v);
        if (v is Vector2 || v is Vector3 || v is Color) return v;
        return null;
    }

    static object LerpValue(object from, object to, float e)
    {
        if (from is float)
        {
            float a = (float)from, b = (float)to;
            return a + (b - a) * e;
        }
        if (from is Vector2)
        {
            Vector2 a = (Vector2)from, b = (Vector2)to;
            return new Vector2(a.x + (b.x - a.x) * e, a.y + (b.y - a.y) * e);
        }
        if (from is Vector3)
        {
            return LerpVector3((Vector3)from, (Vector3)to, e);
        }
        if (from is Color)
        {
            Color a = (Color)from, b = (Color)to;
            return new Color(a.r + (b.r - a.r) * e, a.g + (b.g - a.g) * e, a.b + (b.b - a.b) * e, a.a + (b.a - a.a) * e);
        }
        return null;
    }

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

    static bool ToBool(object v)
    {
        if (v is bool) return (bool)v;
        if (v is string)
        {
            bool b;
            return bool.TryParse((string)v, out b) && b;
        }
        return false;
    }

    static EaseType ToEase(object v)
    {
        if (v is EaseType) return (EaseType)v;
        if (v is string)
        {
            EaseType e;
            if (Enum.TryParse((string)v, true, out e)) return e;
            Debug.LogError("iTween: unknown easetype \"" + v + "\".");
        }
        return DefaultEase;
    }

    static LoopType ToLoop(object v)
    {
        if (v is LoopType) return (LoopType)v;
        if (v is string)
        {
            LoopType l;
            if (Enum.TryParse((string)v, true, out l)) return l;
            Debug.LogError("iTween: unknown looptype \"" + v + "\".");
        }
        return LoopType.none;
    }

    static bool IsWorldSpace(object v)
    {
        if (v == null) return false;
        return string.Equals(v.ToString(), "World", StringComparison.OrdinalIgnoreCase);
    }

    // ---- easing: progress p in 0..1 -> eased fraction (0 at p=0, 1 at p=1; may overshoot) ----

    static float Ease(EaseType type, float p)
    {
        if (p <= 0f) return 0f;
        if (p >= 1f) return 1f;
        double t = p;
        double r;
        switch (type)
        {
            case EaseType.linear: r = t; break;

            case EaseType.easeInQuad: r = t * t; break;
            case EaseType.easeOutQuad: r = 1 - (1 - t) * (1 - t); break;
            case EaseType.easeInOutQuad: r = t < 0.5 ? 2 * t * t : 1 - Math.Pow(-2 * t + 2, 2) / 2; break;

            case EaseType.easeInCubic: r = t * t * t; break;
            case EaseType.easeOutCubic: r = 1 - Math.Pow(1 - t, 3); break;
            case EaseType.easeInOutCubic: r = t < 0.5 ? 4 * t * t * t : 1 - Math.Pow(-2 * t + 2, 3) / 2; break;

            case EaseType.easeInQuart: r = Math.Pow(t, 4); break;
            case EaseType.easeOutQuart: r = 1 - Math.Pow(1 - t, 4); break;
            case EaseType.easeInOutQuart: r = t < 0.5 ? 8 * Math.Pow(t, 4) : 1 - Math.Pow(-2 * t + 2, 4) / 2; break;

            case EaseType.easeInQuint: r = Math.Pow(t, 5); break;
            case EaseType.easeOutQuint: r = 1 - Math.Pow(1 - t, 5); break;
            case EaseType.easeInOutQuint: r = t < 0.5 ? 16 * Math.Pow(t, 5) : 1 - Math.Pow(-2 * t + 2, 5) / 2; break;

            case EaseType.easeInSine: r = 1 - Math.Cos(t * Math.PI / 2); break;
            case EaseType.easeOutSine: r = Math.Sin(t * Math.PI / 2); break;
            case EaseType.easeInOutSine: r = -(Math.Cos(Math.PI * t) - 1) / 2; break;

            case EaseType.easeInExpo: r = Math.Pow(2, 10 * t - 10); break;
            case EaseType.easeOutExpo: r = 1 - Math.Pow(2, -10 * t); break;
            case EaseType.easeInOutExpo:
                r = t < 0.5 ? Math.Pow(2, 20 * t - 10) / 2 : (2 - Math.Pow(2, -20 * t + 10)) / 2; break;

            case EaseType.easeInCirc: r = 1 - Math.Sqrt(1 - t * t); break;
            case EaseType.easeOutCirc: r = Math.Sqrt(1 - (t - 1) * (t - 1)); break;
            case EaseType.easeInOutCirc:
                r = t < 0.5 ? (1 - Math.Sqrt(1 - 4 * t * t)) / 2 : (Math.Sqrt(1 - Math.Pow(-2 * t + 2, 2)) + 1) / 2; break;

            case EaseType.easeInBack: r = BackIn(t); break;
            case EaseType.easeOutBack: r = 1 - BackIn(1 - t); break;
            case EaseType.easeInOutBack: r = t < 0.5 ? BackIn(2 * t) / 2 : 1 - BackIn(2 - 2 * t) / 2; break;

            case EaseType.easeInBounce: r = 1 - BounceOut(1 - t); break;
            case EaseType.easeOutBounce: r = BounceOut(t); break;
            case EaseType.easeInOutBounce: r = t < 0.5 ? (1 - BounceOut(1 - 2 * t)) / 2 : (1 + BounceOut(2 * t - 1)) / 2; break;

            case EaseType.easeInElastic: r = ElasticIn(t); break;
            case EaseType.easeOutElastic: r = ElasticOut(t); break;
            case EaseType.easeInOutElastic: r = t < 0.5 ? ElasticIn(2 * t) / 2 : (1 + ElasticOut(2 * t - 1)) / 2; break;

            case EaseType.spring:
                // a damped oscillation that overshoots and settles on 1
                r = 1 - Math.Exp(-6 * t) * Math.Cos(3 * Math.PI * t) * (1 - t); break;

            default: r = t; break;
        }
        return (float)r;
    }

    static double BackIn(double t)
    {
        const double s = 1.70158;
        return t * t * ((s + 1) * t - s);
    }

    static double BounceOut(double t)
    {
        const double n = 7.5625, d = 2.75;
        if (t < 1 / d) return n * t * t;
        if (t < 2 / d) { t -= 1.5 / d; return n * t * t + 0.75; }
        if (t < 2.5 / d) { t -= 2.25 / d; return n * t * t + 0.9375; }
        t -= 2.625 / d;
        return n * t * t + 0.984375;
    }

    static double ElasticOut(double t)
    {
        const double c = 2 * Math.PI / 3;
        return Math.Pow(2, -10 * t) * Math.Sin((t * 10 - 0.75) * c) + 1;
    }

    static double ElasticIn(double t)
    {
        const double c = 2 * Math.PI / 3;
        return -Math.Pow(2, 10 * t - 10) * Math.Sin((t * 10 - 10.75) * c);
    }
}
