/*
 * Provides deferred, type-keyed event listening: each instance maps event type strings to lists of
 * EventBean listener records, while one static queue shared by all instances holds the calls
 * waiting to run. dispatch does not call listeners; it copies each current listener of the event's
 * type into that queue, and the static runMethod, given the current time, drains the queue in
 * order and invokes them. ENTER_FRAME listeners of dispatchers whose id is not "Tick" are
 * registered on Tick.instance as well as locally, so they run when Tick.instance dispatches that
 * type. The listener and queue methods catch and log exceptions instead of passing them to the
 * caller.
 */
using System;
using System.Collections.Generic;

namespace GameSpace
{
    /// <summary>
    /// 事件机制中间件
    /// </summary>
    public class EventDispatcher
    {
        /// <summary>
        /// Static, so there is one queue for every EventDispatcher, holding EventBean copies that
        /// carry both the event and the listener to call.
        /// </summary>
        private static System.Collections.ArrayList _needDispatchEvent;
        /// <summary>
        /// Maps a type string to an ArrayList of EventBean entries whose events field is null and
        /// whose method is the listener.
        /// </summary>
        private HashMap _eventMap;
        public EventDispatcher()
        {
            _eventMap = new HashMap();
        }

        /// <summary>
        /// 名字
        /// </summary>
        private string _name = string.Empty;
        public virtual string name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }
        /// <summary>
        /// Compared with "Tick" in the listener methods; only a dispatcher with that id keeps
        /// ENTER_FRAME listeners to itself instead of forwarding them to Tick.instance.
        /// </summary>
        protected string id = string.Empty;


        /// <summary>
        /// Time last passed to runMethod; it reads 1 until the first call.
        /// </summary>
        private static float _now = 1f;
        public static float getNow()
        {
            return _now;
        }

        /// <summary>
        /// Instance accessor for the same static time as getNow, so every dispatcher reads the same
        /// value.
        /// </summary>
        public float getTimer()
        {
            return _now;
        }

        // 是否包含
        public virtual bool contains(string type, Dispatcher.Method method)
        {

            try
            {
                // ENTER_FRAME listeners of any dispatcher whose id is not "Tick" are run by
                // Tick.instance, so they are looked up there; the local copy only serves removal.
                // Delegate equality compares target and method, so the same handler on different
                // instances stays distinct.
                if (type == Events.ENTER_FRAME && id != "Tick")
                {
                    return Tick.instance.contains(type, method);
                }
                else
                {
                    System.Collections.ArrayList eventList = (System.Collections.ArrayList)_eventMap.get(type);
                    if (eventList == null)
                    {
                        return false;
                    }

                    EventBean bean;
                    int len = eventList.Count;
                    for (int i = 0; i < len; i++)
                    {
                        bean = (EventBean)eventList[i];
                        if (bean == null)
                        {
                            continue;
                        }
                        if (bean.method == method)
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                UnityEngine.Debug.Log(e.Message + "\n" + e.StackTrace);
            }

            return false;
        }


        // 添加侦听
        public virtual void addEventListener(string type, Dispatcher.Method method)
        {
            try
            {
                // Adding a listener already present for that type does nothing, so repeated play
                // calls on an effect do not stack per-frame updates.
                if (contains(type, method)) return;

                if (type == Events.ENTER_FRAME && id != "Tick")
                {
                    Tick.instance.addEventListener(type, method);
                }
                // ENTER_FRAME listeners are also kept here, so removeAllEvents can take them off Tick.
                {
                    System.Collections.ArrayList eventList = (System.Collections.ArrayList)_eventMap.get(type);
                    if (eventList == null)
                    {
                        eventList = new System.Collections.ArrayList();
                        _eventMap.put(type, eventList);
                    }

                    // The stored bean has no event; events is filled only on the copies that
                    // dispatch puts in the queue.
                    EventBean bean = new EventBean();
                    bean.events = null;
                    bean.method = method;
                    eventList.Add(bean);
                }
            }
            catch (Exception e)
            {
                UnityEngine.Debug.Log(e.Message + "\n" + e.StackTrace);
            }


        }

        // 移除所有侦听
        public virtual void removeAllEvents()
        {

            try
            {
                // Walks every type key; ENTER_FRAME entries are also taken off Tick.instance, then
                // each bean is blanked and the whole map cleared.
                System.Collections.ArrayList keyList = this._eventMap.getKeyList();
                if (keyList == null)
                {
                    return;
                }

                System.Collections.ArrayList eventList;
                EventBean bean;
                string key;
                int i;
                int j;
                int len = keyList.Count;
                for (i = 0; i < len; i++)
                {
                    key = (string)keyList[i];
                    eventList = (System.Collections.ArrayList)_eventMap.get(key);
                    if (eventList == null)
                    {
                        continue;
                    }
                    for (j = 0; j < eventList.Count; j++)
                    {
                        bean = (EventBean)eventList[j];

                        if (bean == null)
                        {
                            continue;
                        }

                        if (key == Events.ENTER_FRAME && id != "Tick")
                        {
                            Tick.instance.removeEventListener(key, bean.method);
                        }
                        // Blanking the bean affects only this registry; calls already queued by
                        // dispatch are separate beans and still run.
                        bean.events = null;
                        bean.method = null;

                    }
                }
                this._eventMap.clear();

            }
            catch (Exception e)
            {
                UnityEngine.Debug.Log(e.Message + "\n" + e.StackTrace);

            }
        }
        // 移除侦听
        public virtual void removeEventListener(string type, Dispatcher.Method method)
        {

            try
            {
                // An ENTER_FRAME listener is taken off Tick.instance even when this dispatcher has
                // no local entry for the type.
                if (type == Events.ENTER_FRAME && id != "Tick")
                {
                    Tick.instance.removeEventListener(type, method);
                }
                // The local copy of an ENTER_FRAME listener goes as well.
                {
                    System.Collections.ArrayList eventList = (System.Collections.ArrayList)_eventMap.get(type);
                    if (eventList == null)
                    {
                        return;
                    }
                    // Matches are gathered first and removed afterwards, so the list is not
                    // changed while the first loop walks it; every entry matching the listener
                    // goes, not just the first.
                    System.Collections.ArrayList removeEventArray = new System.Collections.ArrayList();
                    EventBean bean;
                    int i;
                    int len = eventList.Count;
                    for (i = 0; i < len; i++)
                    {
                        bean = (EventBean)eventList[i];
                        if (bean == null)
                        {
                            continue;
                        }
                        if ((bean.method) == method)
                        {
                            removeEventArray.Add(bean);

                        }
                    }

                    len = removeEventArray.Count;
                    for (i = 0; i < len; i++)
                    {
                        bean = (EventBean)removeEventArray[i];
                        if (bean == null)
                        {
                            continue;
                        }

                        eventList.Remove(bean);
                    }
                }
            }
            catch (Exception e)
            {
                UnityEngine.Debug.Log(e.Message + "\n" + e.StackTrace);

            }
        }


        // 派发事件
        public virtual void dispatch(Object obj)
        {
            // Listeners are captured at dispatch time: one queued bean per current listener, all
            // sharing the same Events object, so a listener added later misses this event, and one
            // removed later still receives it unless removeNeedDispatchEvent cancels the queued
            // call.
            try
            {
                if (this._eventMap == null)
                {
                    this._eventMap = new HashMap();
                }

                if (_needDispatchEvent == null)
                {
                    _needDispatchEvent = new System.Collections.ArrayList();
                }

                System.Collections.ArrayList eventList;
                EventBean bean;
                // A null obj reaches the evt == null branch; an object of another type makes the
                // cast throw, which the catch below logs.
                Events evt = (Events)obj;
                if (evt == null)
                {
                    // Each early exit leaves a status string in GameData.tickStep naming where
                    // processing stopped.
                    GameData.tickStep = "EventDispatcher: evt = null";
                    return;
                }
                eventList = (System.Collections.ArrayList)this._eventMap.get(evt.type);
                if (eventList == null)
                {
                    GameData.tickStep = "EventDispatcher: eventList = null";
                    return;

                }
                int i;
                int len = eventList.Count;
                if (len == 0)
                {
                    GameData.tickStep = "EventDispatcher: eventList.Count = 0";
                    return;
                }
                for (i = 0; i < len; i++)
                {
                    bean = (EventBean)eventList[i];
                    if (bean == null)
                    {
                        continue;
                    }
                    addNeedDispatchEvent(new EventBean() { events = evt, method = bean.method });
                }
            }
            catch (Exception e)
            {
                UnityEngine.Debug.Log(e.Message + "\n" + e.StackTrace);

            }
        }
        //移除事件
        public static void removeNeedDispatchEvent(string type, Dispatcher.Method method)
        {
            // Cancels calls already queued but not yet run that match both the event type and the
            // listener.
            EventBean bean = null;
            try
            {
                if (_needDispatchEvent == null)
                {
                    return;
                }
                int len = _needDispatchEvent.Count;
                if (len == 0)
                {
                    return;
                }
                for (int i = 0; i < _needDispatchEvent.Count; i++)
                {

                    bean = (EventBean)_needDispatchEvent[i];
                    if (bean == null)
                    {
                        continue;

                    }
                    if (bean.events == null || bean.method == null)
                    {
                        continue;
                    }
                    if (bean.events.type == type && bean.method == method)
                    {
                        _needDispatchEvent.Remove(bean);
                        // Stepping back keeps the index on the entry that slid into the removed
                        // slot, e.g. removing index 2 moves the old index 3 to 2, which is checked
                        // next.
                        i--;
                    }
                }
            }
            catch (Exception e)
            {
                UnityEngine.Debug.Log(e.Message + "\n" + e.StackTrace);

            }
        }
        /// <summary>
        /// Beans with no event or no method are refused and only noted in GameData.tickStep.
        /// </summary>
        public static void addNeedDispatchEvent(EventBean bean)
        {
            try
            {
                if (bean == null)
                {
                    GameData.tickStep = "EventDispatcher: addNeedDispatchEvent. bean = null";
                    return;
                }

                if (bean.events == null || bean.method == null)
                {
                    GameData.tickStep = "EventDispatcher: addNeedDispatchEvent. bean.events = null";
                    return;
                }

                if (_needDispatchEvent == null)
                {
                    _needDispatchEvent = new System.Collections.ArrayList();
                }
                _needDispatchEvent.Add(bean);
            }
            catch (Exception e)
            {
                UnityEngine.Debug.Log(e.Message + "\n" + e.StackTrace);

            }

        }

        /// <summary>
        /// Updates the shared time even when nothing is queued, then runs queued calls oldest first
        /// until the queue is empty; because Count is read on each pass, calls that listeners
        /// dispatch while it runs are appended and run in the same pass.
        /// </summary>
        public static void runMethod(float time)
        {
            try
            {
                _now = time;
                if (_needDispatchEvent == null || _needDispatchEvent.Count == 0)
                {
                    GameData.tickStep = "EventDispatcher:runMethod: _needDispatchEvent = null";
                    return;
                }

                int len = _needDispatchEvent.Count;
                if (len == 0)
                {
                    GameData.tickStep = "EventDispatcher:runMethod: _needDispatchEvent.Count = 0";
                    return;
                }
                while (_needDispatchEvent.Count > 0)
                {
                    EventBean bean = (EventBean)_needDispatchEvent[0];
                    if (bean == null)
                    {
                        _needDispatchEvent.RemoveAt(0);
                        GameData.tickStep = "EventDispatcher:runMethod : bean = null";
                        continue;
                    }
                    else if (bean.events == null || bean.method == null)
                    {
                        _needDispatchEvent.Remove(bean);
                        GameData.tickStep = "EventDispatcher:runMethod : bean.events = null || bean.method == null";
                        continue;
                    }
                    // A listener that throws is logged and skipped; the finally block still
                    // removes its bean, so the loop does not stall on it.
                    try
                    {
                        GameData.tickStep = "EventDispatcher:runMethod : execute:" + bean.events.type;
                        bean.method(bean.events);
                    }
                    catch (Exception e)
                    {
                        UnityEngine.Debug.Log(e.Message + "\n" + e.StackTrace);
                    }
                    finally
                    {
                        // Clearing the fields after the call leaves the bean with no reference to
                        // the event or the listener.
                        _needDispatchEvent.Remove(bean);

                        bean.events = null;
                        bean.method = null;
                    }
                    bean.events = null;
                }
            }
            catch (Exception e)
            {
                UnityEngine.Debug.Log(e.Message + "\n" + e.StackTrace);
            }
        }
    }
}
