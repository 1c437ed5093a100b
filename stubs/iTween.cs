// Stand-in for the iTween plug-in: scale and move tweens that advance each frame, each one a component on its object.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { easeInQuad, easeOutExpo }

    public bool isScale;
    public Vector3 to;
    public float time, delay;
    public EaseType easeType = EaseType.easeOutExpo;
    private Vector3 _from;
    private float _elapsed;
    private bool _running;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    /// <summary>Tweens the local scale to "scale" over "time" after "delay", eased by "easetype".</summary>
    public static void ScaleTo(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.isScale = true;
        tween.to = (Vector3)args["scale"];
        tween.time = (float)args["time"];
        tween.delay = (float)args["delay"];
        tween.easeType = (EaseType)args["easetype"];
    }

    /// <summary>Tweens the world position with iTween's default ease.</summary>
    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.to = position;
        tween.time = time;
    }

    /// <summary>Cancels every tween on the object.</summary>
    public static void Stop(GameObject target)
    {
        foreach (iTween tween in target.GetComponents<iTween>()) Destroy(tween);
    }

    /// <summary>Starts from the value the object has once the delay is over; done, it removes itself.</summary>
    void Update()
    {
        _elapsed += Time.deltaTime;
        if (_elapsed < delay) return;
        if (!_running)
        {
            _running = true;
            _from = isScale ? transform.localScale : transform.position;
        }
        float t = Mathf.Clamp01((_elapsed - delay) / time);
        float eased = t >= 1 ? 1 : easeType == EaseType.easeInQuad ? t * t : 1 - (float)System.Math.Pow(2, -10 * t);
        Vector3 value = _from + (to - _from) * eased;
        if (isScale) transform.localScale = value;
        else transform.position = value;
        if (t >= 1) Destroy(this);
    }
}
