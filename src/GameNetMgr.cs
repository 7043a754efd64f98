/*
 * Builds net objects from pooled prefabs under GameScene/Net. It adds a Net component if the
 * prefab lacks one, applies the sorting depth of the UIDepth found in Awake and parents the result
 * under this manager. It returns null for an empty name or when the pool gives nothing.
 */
using QWLib;
using System.Runtime.CompilerServices;
using UnityEngine;

public class GameNetMgr : QWMonoBehaviour, IGameNetMgr
{
    private UIDepth _depth;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public GameNetMgr()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Awake()
    {
        _depth = base.gameObject.GetComponent<UIDepth>();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Net createNet(string resName)
    {
        if (string.IsNullOrEmpty(resName))
        {
            return null;
        }
        string path = string.Format("GameScene/Net/{0}", resName);
        GameObject gameObject = MonoManagerBase<PoolManager, IPoolManager>.Instance.getGameObject(path, 20u);
        if (gameObject == null)
        {
            return null;
        }
        Net net = gameObject.GetComponent<Net>();
        if (net == null)
        {
            net = gameObject.AddComponent<Net>();
        }
        if (_depth != null)
        {
            UITools.setDepth(gameObject, _depth.sortLayerNameKey, _depth.order);
        }
        UITools.addChild(_transform, net.gameObject, true);
        return net;
    }
}
