/// <summary>
/// One page of a HorizontalTouchSlidePanel.
/// </summary>
public interface ITouchSlidePanelView
{
    /// <summary>
    /// Screen pixels; the panel's stride.
    /// </summary>
    float Width { get; }

    float Height { get; }

    /// <summary>
    /// startX in screen pixels relative to the caller's area, startY in design units.
    /// </summary>
    void OnDrawView(float startX, float startY, bool buttonActive = true);
}
