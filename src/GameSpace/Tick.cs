using UnityEngine;

namespace GameSpace
{
    /// <summary>
    /// Holds every dispatcher's ENTER_FRAME listeners. Each frame it dispatches ENTER_FRAME and then
    /// drains the shared event queue; it starts itself on first use, setting the event clock to Time.time.
    /// </summary>
    public class Tick : EventDispatcher
    {
        private static Tick _instance;
        private static TickRunner _runner;

        public static Tick instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new Tick();
                }
                if (_runner == null)
                {
                    GameObject go = new GameObject("Tick");
                    Object.DontDestroyOnLoad(go);
                    _runner = go.AddComponent<TickRunner>();
                    EventDispatcher.runMethod(Time.time);
                }
                return _instance;
            }
        }

        public Tick()
        {
            id = "Tick";
        }

        public void step(float time)
        {
            dispatch(new Events() { type = Events.ENTER_FRAME });
            EventDispatcher.runMethod(time);
        }
    }

    /// <summary>
    /// Drives Tick once a frame.
    /// </summary>
    public class TickRunner : MonoBehaviour
    {
        void Update()
        {
            Tick.instance.step(Time.time);
        }
    }
}
