/*
 * Keeps a record of each handler it registers with EventSystem, so that one Release call
 * unregisters them all and empties the record.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace QWLib
{
    public class EventFuncList
    {
        private List<EventFuncItem> _theList = new List<EventFuncItem>();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Register(Enum nEvent, OnEventFunc onFunc)
        {
            _theList.Add(new EventFuncItem(nEvent, onFunc));
            EventSystem.Register(nEvent, onFunc);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UnRegister(Enum nEvent, OnEventFunc onFunc)
        {
            // Only EventSystem is told; the recorded item stays in the list, so a later Release
            // asks for this removal again.
            EventSystem.UnRegisterEvent(nEvent, onFunc);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Release()
        {
            int count = _theList.Count;
            for (int i = 0; i < count; ++i)
			{
                _theList[i].Release();
			}
            _theList.Clear();
        }
    }
}
