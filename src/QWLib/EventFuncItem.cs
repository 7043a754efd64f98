using System;
using System.Runtime.CompilerServices;

namespace QWLib
{
    public class EventFuncItem
    {
        private Enum _eventType;
        private OnEventFunc _onFunc;

        public EventFuncItem(Enum eventType, OnEventFunc onFunc)
        {
            _eventType = eventType;
            _onFunc = onFunc;
        }

        /// <summary>
        /// Also unregisters on collection when Release was not called. A second removal leaves
        /// the chain unchanged.
        /// </summary>
        ~EventFuncItem()
        {
            Release();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Release()
        {
            EventSystem.UnRegisterEvent(_eventType, _onFunc);
            GC.SuppressFinalize(this);
        }
    }
}
