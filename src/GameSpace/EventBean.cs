namespace GameSpace
{
    /// <summary>
    /// A listener, or a queued call of one bound to its event.
    /// </summary>
    public class EventBean
    {
        public Events events;
        public Dispatcher.Method method;
    }
}
