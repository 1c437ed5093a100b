using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A row of equal-width views that the player slides through by touch; it rests on whole views.
/// </summary>
public class HorizontalTouchSlidePanel
{
    private Rect touchArea;
    private List<ITouchSlidePanelView> views;
    private int startY;
    private int slideSpeed;
    private float offset;
    private float target;
    private bool dragging;
    private int lastFrame = -1;
    private float lastTime;
    private int currentIndex;

    public bool Active = true;

    /// <summary>
    /// touchArea: where a drag may start, its width the visible width; startY goes to every view;
    /// slideSpeed in screen pixels a second.
    /// </summary>
    public HorizontalTouchSlidePanel(Rect touchArea, List<ITouchSlidePanelView> views, int startY, int slideSpeed)
    {
        this.touchArea = touchArea;
        this.views = views;
        this.startY = startY;
        this.slideSpeed = slideSpeed;
    }

    private float Stride
    {
        get { return views.Count == 0 ? 0 : views[0].Width; }
    }

    /// <summary>
    /// Jumps there at once, clamped to the views.
    /// </summary>
    public int CurrentIndex
    {
        get { return currentIndex; }
        set
        {
            currentIndex = Mathf.Clamp(value, 0, Mathf.Max(views.Count - 1, 0));
            offset = target = currentIndex * Stride;
        }
    }

    public int CurrentPage
    {
        get { return currentIndex; }
    }

    public int TotalPage
    {
        get { return views.Count; }
    }

    public void SlideNext()
    {
        SlideTo(currentIndex + 1);
    }

    public void SlidePrevious()
    {
        SlideTo(currentIndex - 1);
    }

    private void SlideTo(int index)
    {
        currentIndex = Mathf.Clamp(index, 0, Mathf.Max(views.Count - 1, 0));
        target = currentIndex * Stride;
    }

    /// <summary>
    /// Draws the visible views; touches and the slide advance once a frame, in real time so a paused game still slides.
    /// </summary>
    public void OnDraw()
    {
        if (views.Count == 0)
        {
            return;
        }
        float w = Stride;
        if (lastFrame != Time.frameCount)
        {
            lastFrame = Time.frameCount;
            float dt = Time.realtimeSinceStartup - lastTime;
            lastTime = Time.realtimeSinceStartup;
            HandleTouch(w);
            if (!dragging)
            {
                float step = slideSpeed * dt;
                offset = Mathf.Abs(target - offset) <= step ? target : offset + (target > offset ? step : -step);
            }
        }
        for (int i = 0; i < views.Count; i++)
        {
            float x = i * w - offset;
            if (x + w > 0 && x < touchArea.width)
            {
                views[i].OnDrawView(x, startY, Active);
            }
        }
    }

    private void HandleTouch(float w)
    {
        if (!Active)
        {
            return;
        }
        TouchPhase phase = Input.touchCount == 0 ? TouchPhase.Ended : Input.touches[0].phase;
        if (phase == TouchPhase.Began)
        {
            Vector2 p = Input.touches[0].position;
            dragging = touchArea.Contains(new Vector2(p.x, Screen.height - p.y));
        }
        else if (dragging && phase == TouchPhase.Moved)
        {
            offset = Mathf.Clamp(offset - Input.touches[0].deltaPosition.x, 0, (views.Count - 1) * w);
        }
        else if (dragging && (phase == TouchPhase.Ended || phase == TouchPhase.Canceled))
        {
            dragging = false;
            SlideTo(Mathf.RoundToInt(offset / w));
        }
    }
}
