/*
 * Base class for Unity components that puts Unity's message methods behind overridable hooks and
 * caches the component's own transform and game object. Awake runs onAwake then OnInitView, and
 * Start runs AddEventListeners then onStart. OnDestroy unregisters the component's event list from
 * EventSystem before calling onDestroy. The event list is created only on the first Register or
 * UnRegister call.
 */
using System;
using QWLib;
using UnityEngine;

public class QWMonoBehaviour : MonoBehaviour
{
    EventFuncList _funcList;
    EventFuncList funcList
    {
        get
        {
            if (this._funcList.IsNullOrDestroyed())
            {
                this._funcList = new EventFuncList();
            }
            return this._funcList;
        }
    }

    protected void Register(Enum nEvent, OnEventFunc onFunc)
    {
        funcList.Register(nEvent, onFunc);
    }

    protected void UnRegister(Enum nEvent, OnEventFunc onFunc)
    {
        funcList.UnRegister(nEvent, onFunc);
    }

    //缓存transform及gameobject
    Transform _cacheTransform;
    protected Transform _transform
    {
        get
        {
            if (this._cacheTransform.IsNullOrDestroyed())
            {
                this._cacheTransform = this.transform;
            }
            return this._cacheTransform;
        }
    }

    GameObject _cacheGameObject;
    protected GameObject _gameObject
    {
        get
        {
            if (this._cacheGameObject.IsNullOrDestroyed())
            {
                this._cacheGameObject = this.gameObject;
            }
            return this._cacheGameObject;
        }
    }

    /// <summary>
    /// unity MonoBehaviour Awake事件的入口
    /// </summary>
    void Awake()
    {
        this.onAwake();
        this.OnInitView();
    }

    void Start()
    {
        // Listeners are added before onStart, so handlers registered here exist before any
        // subclass start logic runs.
        this.AddEventListeners();

        this.onStart();
    }

    /// <summary>
    /// MonoBehaviour OnDestroy
    /// </summary>
    void OnDestroy()
    {
        // The do/while(false) block exists so that break can leave it early. onDestroy still runs
        // whether or not EventSystem exists or a list was created.
        do
        {
            //清楚事件监听
            if (EventSystem.IsCreatedInstance())
            {
                // Reads the field rather than the property, so a component that never registered
                // does not create a list just to remove it.
                if (!_funcList.IsNullOrDestroyed())
                {
                    EventSystem.UnRegisterList(this._funcList);
                }

                break;
            }
        } while (false);
        onDestroy();
    }

    //子类重写 相当于unity AWake(),但不会带参数
    protected virtual void onAwake()
    {
    }

    //子类重写 相当于unity Start()
    protected virtual void onStart()
    {
    }

    //子类重写 相当于unity onDestroy()
    protected virtual void onDestroy()
    {
    }

    protected virtual void OnInitView()
    {
    }

    //子类重写 AddEventListeners，进行事件注册
    protected virtual void AddEventListeners()
    {
    }
}
