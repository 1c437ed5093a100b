/*
 * Keeps a list of pending one-shot calls, each with an absolute due time, and checks it whenever
 * this dispatcher gets ENTER_FRAME. Due tasks are taken off the list before they run.
 */
using System.Collections.Generic;

namespace GameSpace
{
    /// <summary>
    /// One-shot delayed calls on the Tick clock.
    /// </summary>
    public class BatchManager : EventDispatcher
    {
        private class Task
        {
            public Events evt;
            public Dispatcher.Method method;
            public float at;
        }

        private static BatchManager _instance;
        private List<Task> _tasks = new List<Task>();

        public static BatchManager instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new BatchManager();
                }
                return _instance;
            }
        }

        public BatchManager()
        {
            // Tasks only fire while ENTER_FRAME reaches this listener.
            addEventListener(Events.ENTER_FRAME, onEnterFrame);
        }

        /// <summary>
        /// Calls method(evt) once, at the first frame delay seconds from now. A unique task is not
        /// added again while the same method is pending.
        /// </summary>
        public void addTask(Events evt, Dispatcher.Method method, float delay, bool unique = false)
        {
            if (unique && _tasks.Exists(t => t.method == method))
            {
                return;
            }
            // If getNow() is 10 and delay is 2.5, the task is due at 12.5; a delay of zero or less
            // runs on the next frame.
            _tasks.Add(new Task() { evt = evt, method = method, at = getNow() + delay });
        }

        public void removeTask(Dispatcher.Method method)
        {
            _tasks.RemoveAll(t => t.method == method);
        }

        private void onEnterFrame(Events e)
        {
            // Walks a copy so callbacks can add or remove tasks mid-loop.
            foreach (Task task in _tasks.ToArray())
            {
                // A failed Remove means an earlier callback this frame removed it. Removing before
                // the call lets a method add itself again.
                if (task.at > getNow() || !_tasks.Remove(task))
                {
                    continue;
                }
                // A throwing task is only logged, so later due tasks still run.
                try
                {
                    task.method(task.evt);
                }
                catch (System.Exception ex)
                {
                    UnityEngine.Debug.Log(ex.Message + "\n" + ex.StackTrace);
                }
            }
        }
    }
}
