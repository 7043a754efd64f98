/*
 * A score pop-up effect that, when initialised, moves every renderer under its game object onto
 * the requested sorting layer and raises their draw order. Both play overloads pass straight to
 * the base effect; depth is only set through init, which runs the base init first and then
 * setDepth. The _hasSetDepth flag applies the order offset once per instance, so later init calls
 * only update the layer name.
 */
using UnityEngine;
using System.Runtime.CompilerServices;
using static QWLib.Utility;

public class ScoreEffect : BaseEffect
{
    protected bool _hasSetDepth;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public ScoreEffect() : base()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void onAwake()
    {
        base.onAwake();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void init(Transform parent, UIDepth.SortingLayerName sortLayer, int order)
    {
        base.init(parent, sortLayer, order);
        setDepth(gameObject, sortLayer, order);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void play(Vector3 from, uint uin, int score)
    {
        base.play(from, uin, score);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void play(Vector3 from, uint uin, int score, bool isShowFishName)
    {
        base.play(from, uin, score,isShowFishName);
    }

	[MethodImpl(MethodImplOptions.NoInlining)]
    protected void setDepth(GameObject gameObject, UIDepth.SortingLayerName sortLayer, int layer)
    {
		if (gameObject == null)
            return;
		var render = gameObject.GetComponentsInChildren<Renderer>();
		for (int i = render.Length - 1; i >= 0; --i)
		{
			// Layers at or below BottomBackground leave each renderer's current layer name as it
			// is; only its order is changed.
			if ((int)sortLayer > (int)UIDepth.SortingLayerName.BottomBackground)
				render[i].sortingLayerName = EnumTool.GetDescription(sortLayer);
			// Example: a sprite at order 2 with layer 5 ends at 7 on the first call and stays 7
			// after later calls, while a mesh renderer at order 2 ends at 17.
			if (!_hasSetDepth)
				render[i].sortingOrder += layer;
			// Mesh renderers are raised 10 more than sprites once per instance, so text meshes draw
			// above the rest of the pop-up.
			if(!_hasSetDepth && render[i] is MeshRenderer)
				render[i].sortingOrder+=10;
		}
		_hasSetDepth = true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void onDestroy()
    {
        base.onDestroy();
        hide();
    }
}
