// Stand-in for iTween (outside library): the tweens src/CustomTween.cs starts, each a component on the tweened object that runs over the frames and then sends oncomplete.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear
    }

    public string type;
    public string tweenName = "";
    public float time = 1f;
    public float delay;
    public bool isLocal;
    public bool ignoreTimeScale;
    public EaseType easeType = EaseType.linear;
    public string onComplete;
    public GameObject onCompleteTarget;

    private Hashtable args;
    private Action<float> apply;
    private float elapsed;
    private float lastRealTime;
    private bool running;
    private bool done;

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "MoveTo"); }
    public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, args, "MoveFrom"); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, "ScaleTo"); }
    public static void ScaleFrom(GameObject target, Hashtable args) { Launch(target, args, "ScaleFrom"); }
    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, "RotateTo"); }
    public static void RotateFrom(GameObject target, Hashtable args) { Launch(target, args, "RotateFrom"); }
    public static void RotateBy(GameObject target, Hashtable args) { Launch(target, args, "RotateBy"); }
    public static void FadeTo(GameObject target, Hashtable args) { Launch(target, args, "FadeTo"); }
    public static void FadeFrom(GameObject target, Hashtable args) { Launch(target, args, "FadeFrom"); }
    public static void ColorTo(GameObject target, Hashtable args) { Launch(target, args, "ColorTo"); }
    public static void ColorFrom(GameObject target, Hashtable args) { Launch(target, args, "ColorFrom"); }

    private static void Launch(GameObject target, Hashtable args, string type)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.Setup(type, args);
    }

    private void Setup(string tweenType, Hashtable given)
    {
        type = tweenType;
        args = new Hashtable(StringComparer.OrdinalIgnoreCase);
        foreach (DictionaryEntry entry in given)
        {
            args[entry.Key] = entry.Value;
        }
        // A speed key is ignored, so time alone sets the length, and looptype is ignored too, so
        // each tween runs once, unlike iTween.
        time = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1f;
        delay = args.Contains("delay") ? Convert.ToSingle(args["delay"]) : 0f;
        isLocal = args.Contains("islocal") && (bool)args["islocal"];
        ignoreTimeScale = args.Contains("ignoretimescale") && (bool)args["ignoretimescale"];
        tweenName = args.Contains("name") ? (string)args["name"] : "";
        onComplete = args["oncomplete"] as string;
        onCompleteTarget = args.Contains("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
        object ease = args["easetype"];
        if (ease is EaseType)
        {
            easeType = (EaseType)ease;
        }
        else if (ease is string && Enum.TryParse((string)ease, true, out EaseType parsed))
        {
            easeType = parsed;
        }
        lastRealTime = Time.realtimeSinceStartup;

        // A From tween jumps to the given values at once and then runs back to where the object was.
        if (type.EndsWith("From"))
        {
            apply = Prepare(true);
            apply(0f);
        }
    }

    private void Update()
    {
        if (done)
        {
            return;
        }
        float step;
        if (ignoreTimeScale)
        {
            float now = Time.realtimeSinceStartup;
            step = now - lastRealTime;
            lastRealTime = now;
        }
        else
        {
            step = Time.deltaTime;
        }
        elapsed += step;
        if (!running)
        {
            if (elapsed < delay)
            {
                return;
            }
            elapsed -= delay;
            running = true;
            if (apply == null)
            {
                apply = Prepare(false);
            }
        }
        // The small margin absorbs the rounding of summed frame steps.
        float k = (time <= 0f || elapsed >= time - 1e-5f) ? 1f : elapsed / time;
        apply(Ease(k));
        if (k >= 1f)
        {
            Finish();
        }
    }

    private void Finish()
    {
        done = true;
        if (!string.IsNullOrEmpty(onComplete) && onCompleteTarget != null)
        {
            // No argument is sent because oncompleteparams is ignored, and onstart and onupdate
            // are ignored too, though iTween supports all three.
            onCompleteTarget.SendMessage(onComplete, null, SendMessageOptions.DontRequireReceiver);
        }
        Destroy(this);
    }

    private float Ease(float k)
    {
        // Every ease type runs linearly here, whereas iTween supports many curves and defaults to
        // easeOutExpo, so positions partway through a tween differ.
        switch (easeType)
        {
            default:
                return k;
        }
    }

    private Action<float> Prepare(bool from)
    {
        switch (type)
        {
            case "MoveTo":
            case "MoveFrom":
                return PrepareMove(from);
            case "ScaleTo":
            case "ScaleFrom":
                return PrepareScale(from);
            case "RotateTo":
            case "RotateFrom":
            case "RotateBy":
                return PrepareRotate(from);
            default:
                return PrepareColor(from);
        }
    }

    private Action<float> PrepareMove(bool from)
    {
        Vector3 current = isLocal ? transform.localPosition : transform.position;
        List<Vector3> points = new List<Vector3>();
        points.Add(current);
        if (args["path"] is Vector3[])
        {
            // Path points are joined by straight segments, unlike iTween, which by default runs a
            // curve through them.
            points.AddRange((Vector3[])args["path"]);
        }
        else
        {
            // Only a Vector3 position is taken here, while iTween also accepts a Transform, which
            // this cast would fail on.
            points.Add(GivenAxes(args.Contains("position") ? (Vector3)args["position"] : current, 1f));
        }
        if (from)
        {
            points.Reverse();
        }
        return k =>
        {
            Vector3 p = AlongPath(points, k);
            if (isLocal)
            {
                transform.localPosition = p;
            }
            else
            {
                transform.position = p;
            }
        };
    }

    private Action<float> PrepareScale(bool from)
    {
        Vector3 current = transform.localScale;
        Vector3 given = GivenAxes(current, 1f);
        Vector3 start = from ? given : current;
        Vector3 end = from ? current : given;
        return k => transform.localScale = Lerp(start, end, k);
    }

    private Action<float> PrepareRotate(bool from)
    {
        Vector3 current = isLocal ? transform.localEulerAngles : transform.eulerAngles;
        Vector3 start = current;
        Vector3 end;
        // Only the x, y and z keys are read, so an amount vector, which iTween's RotateBy accepts,
        // is ignored.
        if (type == "RotateBy")
        {
            // Amounts are whole turns; the angles are not wrapped, so full turns are made.
            end = current + GivenAxes(Vector3.zero, 360f);
        }
        else if (from)
        {
            end = current;
            start = Nearest(current, GivenAxes(current, 1f));
        }
        else
        {
            end = Nearest(current, GivenAxes(current, 1f));
        }
        return k =>
        {
            Vector3 angles = Lerp(start, end, k);
            if (isLocal)
            {
                transform.localEulerAngles = angles;
            }
            else
            {
                transform.eulerAngles = angles;
            }
        };
    }

    private Action<float> PrepareColor(bool from)
    {
        SpriteRenderer sprite = GetComponent<SpriteRenderer>();
        Renderer plain = renderer;
        if (sprite == null && (plain == null || plain.material == null))
        {
            return k => { };
        }
        Color current = sprite != null ? sprite.color : plain.material.color;
        Color given = args.Contains("color") ? (Color)args["color"] : current;
        if (args.Contains("alpha"))
        {
            given.a = Convert.ToSingle(args["alpha"]);
        }
        Color start = from ? given : current;
        Color end = from ? current : given;
        return k =>
        {
            Color c = new Color(start.r + (end.r - start.r) * k, start.g + (end.g - start.g) * k,
                start.b + (end.b - start.b) * k, start.a + (end.a - start.a) * k);
            if (sprite != null)
            {
                sprite.color = c;
            }
            else
            {
                plain.material.color = c;
            }
        };
    }

    // The x, y, z keys given (times scale) replace those axes of the base vector.
    private Vector3 GivenAxes(Vector3 baseVector, float scale)
    {
        Vector3 v = baseVector;
        if (args.Contains("x"))
        {
            v.x = Convert.ToSingle(args["x"]) * scale;
        }
        if (args.Contains("y"))
        {
            v.y = Convert.ToSingle(args["y"]) * scale;
        }
        if (args.Contains("z"))
        {
            v.z = Convert.ToSingle(args["z"]) * scale;
        }
        return v;
    }

    // Each target angle moved by whole turns to lie within half a turn of the current one.
    private static Vector3 Nearest(Vector3 current, Vector3 target)
    {
        return new Vector3(current.x + DeltaAngle(current.x, target.x),
            current.y + DeltaAngle(current.y, target.y),
            current.z + DeltaAngle(current.z, target.z));
    }

    private static float DeltaAngle(float from, float to)
    {
        float d = (to - from) % 360f;
        if (d > 180f)
        {
            d -= 360f;
        }
        else if (d < -180f)
        {
            d += 360f;
        }
        return d;
    }

    private static Vector3 Lerp(Vector3 a, Vector3 b, float k)
    {
        return new Vector3(a.x + (b.x - a.x) * k, a.y + (b.y - a.y) * k, a.z + (b.z - a.z) * k);
    }

    // The point a fraction k of the way along the polyline, by length.
    private static Vector3 AlongPath(List<Vector3> points, float k)
    {
        float total = 0f;
        for (int i = 1; i < points.Count; i++)
        {
            total += Distance(points[i - 1], points[i]);
        }
        if (k >= 1f || total <= 0f)
        {
            return points[points.Count - 1];
        }
        float left = k * total;
        for (int i = 1; i < points.Count; i++)
        {
            float length = Distance(points[i - 1], points[i]);
            if (left <= length && length > 0f)
            {
                return Lerp(points[i - 1], points[i], left / length);
            }
            left -= length;
        }
        return points[points.Count - 1];
    }

    private static float Distance(Vector3 a, Vector3 b)
    {
        float x = b.x - a.x;
        float y = b.y - a.y;
        float z = b.z - a.z;
        return (float)Math.Sqrt(x * x + y * y + z * z);
    }
}
