/*
 * Holds one multicast delegate per integer event id and invokes it on send, with every read and
 * change of the table done under a lock on the dictionary. Register keeps a handler from appearing
 * twice in one chain, and removing the last handler leaves its id in the table with a null chain.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace QWLib
{
    public class EventGroup
    {
        private Dictionary<int, OnEventFunc> _eventFuncDic = new Dictionary<int, OnEventFunc>();

        public int Count
        {
            // Counts ids with an entry, including ones whose handlers have all been removed.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _eventFuncDic.Count;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private OnEventFunc GetEventFunc(int nEvent)
        {
            OnEventFunc onfunc;

            lock (_eventFuncDic)
            {
                if (!_eventFuncDic.TryGetValue(nEvent, out onfunc))
                {
                    return null;
                }
            }

            return onfunc;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Register(int nEvent, OnEventFunc onfunc)
        {
            lock (_eventFuncDic)
            {
                // Register already holds the lock; Monitor locks are reentrant, so the nested lock
                // in GetEventFunc does not block.
                OnEventFunc theOnFunc = GetEventFunc(nEvent);
                if (theOnFunc == null)
                {
                    _eventFuncDic[nEvent] = onfunc;
                }
                else
                {
                    // Removing before adding keeps one copy and moves it to the end: with chain
                    // A+B, registering A again gives B, then B+A.
                    _eventFuncDic[nEvent] = _eventFuncDic[nEvent] - onfunc;
                    _eventFuncDic[nEvent] = _eventFuncDic[nEvent] + onfunc;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UnRegister(int nEvent, OnEventFunc onfunc)
        {
            // Locked, as every change to the handlers is: a recorded item's finalizer unregisters
            // from the finalizer thread.
            lock (_eventFuncDic)
            {
                OnEventFunc theOnFunc = GetEventFunc(nEvent);
                if (theOnFunc != null)
                {
                    _eventFuncDic[nEvent] = theOnFunc - onfunc;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Release()
        {
            lock (_eventFuncDic) _eventFuncDic.Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SendEvent(int nEvent, Object param)
        {
            // The chain is read under the lock but invoked outside it, so handlers may register or
            // unregister during a send; delegates are immutable, so this call still runs the chain
            // as it was read.
            OnEventFunc onFunc = GetEventFunc(nEvent);
            if (onFunc != null)
            {
                onFunc(nEvent, param);
            }
        }
    }
}
