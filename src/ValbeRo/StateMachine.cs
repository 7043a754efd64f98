/*
 * A minimal state machine that holds one current CState and a table of event handlers keyed by
 * enum value. Changing state clears all handlers, exits the old state, links the new one to the
 * machine and runs its init and enter hooks. Update and OnEvent forward to the current state and
 * its handlers.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using QWLib;

namespace ValbeRo
{
    public class StateMachine
    {
        public delegate void OnEventFunc(System.Object param);
        
        protected CState _CurState = null;
        protected Dictionary<System.Enum, OnEventFunc> _eventFuncList = null;
        private System.Object _context = null;

        public StateMachine()
        {
        }

        public StateMachine(System.Object context)
        {
            _context = context;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public T getCurState<T>() where T : CState
        {
            if (_CurState != null)
                return _CurState as T;
            return null;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public T getContext<T>() where T : class
        {
            return _context as T;
        }
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        protected void onChageState(CState state)
        {
            // Passing the state that is already current is ignored, so its exit and enter hooks do
            // not run again.
            if (state == null || state == _CurState)
            {
                return;
            }

            // Handlers are dropped before the old state exits, so each set belongs to one state.
            // The new state has to register its own, for example from OnInit or OnEnter.
            if (_eventFuncList != null)
                _eventFuncList.Clear();

            if (_CurState != null)
            {
                _CurState.OnExit();
            }

            state.theMachine = this;//引用状态机对象
            // _CurState is set before OnInit and OnEnter run, so getCurState called from those
            // hooks already returns the new state.
            _CurState = state;
            state.OnInit();
            state.OnEnter();
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void addEventFunc(System.Enum eventId, OnEventFunc func)
        {
            if (_eventFuncList == null)
            {
                _eventFuncList = new Dictionary<System.Enum, OnEventFunc>();
            }
            // Registering the same id again replaces the earlier handler.
            _eventFuncList[eventId] = func;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void Update()
        {
            if (_CurState != null)
                _CurState.OnUpdate();
        }
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void OnEvent(System.Enum eventId, object param = null)
        {
            if (_CurState == null)
            {
                return;
            }

            // Ids with no registered handler are ignored.
            if (_eventFuncList != null && _eventFuncList.ContainsKey(eventId))
            {
                 OnEventFunc delta = _eventFuncList[eventId];
                 if (delta != null)
                    delta(param);
                return;
            }
        }
    }
}
