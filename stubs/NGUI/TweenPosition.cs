// Stand-in for NGUI's TweenPosition: moves the object's local position.
using UnityEngine;

public class TweenPosition : UITweener
{
    public Vector3 from, to;

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition tween = Begin<TweenPosition>(go, duration);
        tween.from = go.transform.localPosition;
        tween.to = pos;
        tween.Play();
        return tween;
    }

    protected override void Sample(float t) { transform.localPosition = Vector3.Lerp(from, to, t); }
}
