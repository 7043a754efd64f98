/********************************************************************
	创建时间:   2017/04/18 14:16:56
	文件名:     StateMachine.cs
	文件路径:   CodeBase/Client/Game/Common/StateMachine.cs
	功能:		状态机（抽象，子类实现具体状态机）
				状态机对象全局生命周期至焦点窗口关闭
				焦点窗口不会被频繁打开关闭，按局实例化对象会照成一定开销
				所以设计机制为，按需构建状态机和单个状态实例，在需要关闭时再析构（在OnWindowClosed中析构），再次需要使用时再实例化
*********************************************************************/
using UnityEngine;
using ValbeRo;

namespace QWLib
{
    /// <summary>
    /// Base for one state of a StateMachine. id and theMachine are assigned from outside after the
    /// state is built.
    /// </summary>
    public abstract class CState
    {
        private int _id;
        private StateMachine _theMachine;

        public int id { get { return _id; } set { _id = value; } }
        public StateMachine theMachine { get { return _theMachine; } set { _theMachine = value; } }

        /// <summary>
        /// 增加事件函数
        /// </summary>
        /// <param name="eventId"></param>
        /// <param name="func"></param>
        public void addFunc(System.Enum eventId, StateMachine.OnEventFunc func)
        {
            // A state with no machine set drops registrations silently, so theMachine must be set
            // before handlers are added.
            if (theMachine != null)
            {
                theMachine.addEventFunc(eventId, func);
            }
        }

        /// <summary>
        /// 初始化状态（状态对象实例化后，执行这个函数）
        /// </summary>
        public virtual void OnInit()
        { }

        /// <summary>
        /// 进入
        /// </summary>
        public virtual void OnEnter()
        { }

        /// <summary>
        /// 循环
        /// </summary>
        public virtual void OnUpdate()
        { }

        /// <summary>
        /// 退出
        /// </summary>
        public virtual void OnExit()
        { }
    }
}
