// Stand-in for NGUI's UITweener: a linear tween that advances each frame and then disables itself.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float duration;
    private float _elapsed;

    /// <summary>The object's tween of that kind, added if missing, set to run from the start.</summary>
    protected static T Begin<T>(GameObject go, float duration) where T : UITweener, new()
    {
        T tween = go.GetComponent<T>() ?? go.AddComponent<T>();
        tween.duration = duration;
        tween._elapsed = 0;
        return tween;
    }

    /// <summary>Runs the tween; a zero duration applies the end value at once.</summary>
    protected void Play()
    {
        enabled = duration > 0;
        if (duration <= 0) Sample(1);
    }

    void Update()
    {
        _elapsed += Time.deltaTime;
        Sample(Mathf.Clamp01(_elapsed / duration));
        if (_elapsed >= duration) enabled = false;
    }

    /// <summary>Applies the value at t, 0 the start and 1 the end.</summary>
    protected abstract void Sample(float t);
}
