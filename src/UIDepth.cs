/*
 * Applies sorting settings once at Start. A positive uiOrder gives this object an overriding
 * Canvas with that order, and a positive order moves every Renderer on it and its children onto
 * the chosen sorting layer. Both paths take the layer name from the enum member's Description.
 */
using UnityEngine;
using System.ComponentModel;
using Beebyte.Obfuscator;

public class UIDepth : MonoBehaviour
{
    [SkipRename]
    public enum SortingLayerName
    {
        /// <summary>
        /// Each Description string is the exact text that Start assigns as a sorting layer name.
        /// </summary>
        [Description("Default")]Default,
        [Description("fish_back")] fish_back,
        [Description("fish_body")]fish_body,
        [Description("fish_front")]fish_front,
        [Description("fishEffect")]fishEffect,
        [Description("Effect")]Effect,
        [Description("GameUI")]GameUI,
        [Description("GameEffect")]GameEffect,
        [Description("UI")]UI,
        [Description("UIEffect")]UIEffect,
        // Lowest layer: ScoreEffect leaves renderers at or below it on the prefab's own layer.
        [Description("Default")]BottomBackground = Default
    }

	public SortingLayerName sortLayerNameKey = SortingLayerName.Default;

	public int uiOrder = 0;			// UI层级，不近sortLayerNameKey非空时有效！
    public int order = 0;	
	void Start ()
	{
        if (uiOrder > 0)
        {
            Canvas canvas = this.GetComponent<Canvas>();
            if (canvas == null)
            {
                canvas = gameObject.AddComponent<Canvas>();
            }
            canvas.overrideSorting = true;
            // Default and BottomBackground are both zero, so either one leaves the canvas on its
            // current layer.
            if ((int)sortLayerNameKey > 0)
            {
                canvas.sortingLayerName = QWLib.Utility.EnumTool.GetDescription(sortLayerNameKey);
            }
            canvas.sortingOrder = uiOrder;
        }
        if (order > 0)
        {
            // The result includes this object's own renderers and, by default, skips inactive
            // children.
            Renderer[] list = this.GetComponentsInChildren<Renderer>();
            int listcount = list.Length;
            for (int i = 0; i < listcount; i++)
            {
                if ((int)sortLayerNameKey > 0)
                {
                    list[i].sortingLayerName = QWLib.Utility.EnumTool.GetDescription(sortLayerNameKey);
                }
            }
        }
	}
}
