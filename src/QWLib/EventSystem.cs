/*
 * Routes events to EventGroup objects held by the singleton instance, one group per string key.
 * Enum calls key the group by the enum type's full name and the event id by the enum's integer
 * value, so equal numbers in different enum types stay apart; the Int variants take the key and a
 * uint id directly. Register calls create a missing group, the enum UnRegisterEvent and SendEvent
 * do not, and the Int unregister and send calls do.
 */
using System;
using QWLib;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace QWLib
{
    public class EventSystem : Singleton<EventSystem>
    {
        private Dictionary<string, EventGroup> _groupList = new Dictionary<string, EventGroup>();

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static EventGroup GetGroupDict(Enum eventType, bool autoCreate)
        {
            // For example, any value of Events.EventsNetState maps to the key
            // "Events+EventsNetState", the CLR full name of a nested type.
            Type type = eventType.GetType();
            string name = type.FullName;
            return GetGroupDict(name, autoCreate);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static EventGroup GetGroupDict(object name, bool autoCreate)
        {
            EventGroup egCtrl = null;

            lock (Instance._groupList)
            {
                // Checking and adding under one lock keeps two threads from each creating a group
                // for the same key.
                if (!Instance._groupList.TryGetValue((string)name, out egCtrl))
                {
                    if (autoCreate)
                    {
                        egCtrl = new EventGroup();
                        Instance._groupList.Add((string)name, egCtrl);
                    }
                    else
                    {
                        return null;
                    }
                }
            }

            return egCtrl;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RegisterInt(string name, uint eventType, OnEventFunc onFunc)
        {
            EventGroup egCtrl = GetGroupDict(name, true);
            if (egCtrl.IsNullOrDestroyed())
            {
                return;
            }

            // Convert.ToInt32 throws OverflowException for ids above int.MaxValue, such as
            // 3000000000.
            egCtrl.Register(Convert.ToInt32(eventType), onFunc);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Register(Enum eventType, OnEventFunc onFunc)
        {
            EventGroup egCtrl = GetGroupDict(eventType, true);
            if (egCtrl.IsNullOrDestroyed())
            {
                return;
            }

            egCtrl.Register(Convert.ToInt32(eventType), onFunc);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void UnRegisterEventInt(string name, uint eventType, OnEventFunc onFunc)
        {
            EventGroup egCtrl = GetGroupDict(name, true);
            if (egCtrl.IsNullOrDestroyed())
            {
                return;
            }
            egCtrl.UnRegister(Convert.ToInt32(eventType), onFunc);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void UnRegisterEvent(Enum eventType, OnEventFunc onFunc)
        {
            // A missing group is not created here, so before any Register, or after ReleaseAll,
            // this returns without effect.
            EventGroup egCtrl = GetGroupDict(eventType, false);
            if (egCtrl.IsNullOrDestroyed())
            {
                return;
            }

            egCtrl.UnRegister(Convert.ToInt32(eventType), onFunc);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ReleaseAll()
        {
            // Groups are dropped without being released; EventFuncList items that unregister later
            // find no group and return.
            lock (Instance._groupList) Instance._groupList.Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SendEventInt(string name, uint eventType, Object param = null)
        {
            // Unlike the enum SendEvent, an unknown name creates an empty group here, and sending
            // to it then invokes nothing.
            EventGroup egCtrl = GetGroupDict(name, true);
            if (egCtrl.IsNullOrDestroyed())
            {
                return;
            }

            egCtrl.SendEvent(Convert.ToInt32(eventType), param);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SendEvent(Enum eventType, Object param = null)
        {
            EventGroup egCtrl = GetGroupDict(eventType, false);
            if (egCtrl.IsNullOrDestroyed())
            {
                return;
            }

            egCtrl.SendEvent(Convert.ToInt32(eventType), param);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void UnRegisterList(EventFuncList theList)
        {
            if (theList != null)
            {
                theList.Release();
            }
        }
    }
}
