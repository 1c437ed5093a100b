/*
 * Wraps one multicast delegate event: dispatch calls every subscribed Method synchronously, in
 * subscription order, and does nothing when none is subscribed.
 */
namespace GameSpace
{
    public class Dispatcher
    {
        public delegate void Method(Events evt);
        public event Method events;

        public Dispatcher()
        {
        }

        public void dispatch(Events evt) 
     {
         if (events != null)
         {
             events(evt);
            
         }
     }
    }
}
