// Stand-in for NGUI's TweenAlpha: fades the object's UIPanel.
using UnityEngine;

public class TweenAlpha : UITweener
{
    public float from, to;

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha tween = Begin<TweenAlpha>(go, duration);
        // Only a UIPanel is faded here, while NGUI's TweenAlpha also fades widgets.
        tween.from = go.GetComponent<UIPanel>().alpha;
        tween.to = alpha;
        tween.Play();
        return tween;
    }

    protected override void Sample(float t) { GetComponent<UIPanel>().alpha = from + (to - from) * t; }
}
