/*
 * Static helpers for building UI hierarchies. findChild looks up a named child and can add the
 * component or create the child if it is missing. addChild either creates a new named child or
 * reparents an existing object, resetting its local position and scale. setDepth writes a sorting
 * layer name onto every renderer under an object.
 */
using UnityEngine;
using static QWLib.Utility;

public class UITools {

    public static T findChild<T>(Transform tfParent, string strName,bool autoCreate = false) where T : Component
    {
        // A null parent or an empty name always gives null, even when autoCreate is set.
        if (tfParent == null||string.IsNullOrEmpty(strName))
        {
            return null;
        }

        T target = null;
        Transform childTf = tfParent.FindChild(strName);
        if (childTf != null)
        {
            target = childTf.gameObject.GetComponent<T>();
            // An existing child without T gets the component only when autoCreate is set;
            // otherwise null is returned.
            if (target == null)
            {
                if (autoCreate == true)
                {
                    target = childTf.gameObject.AddComponent<T>();
                }
            }
            return target;
        }
        else
        {
            if (autoCreate == true)
            {
                // A created child goes through addChild, so it shares the parent's layer and
                // starts at zero local position and unit scale.
                GameObject child = addChild(tfParent, strName);
                return child.AddComponent<T>();
            }
        }

        return null;
    }

    public static GameObject addChild(Transform tfParent, string strName)
    {
        // This overload reads tfParent's layer, so it needs a non-null parent.
        GameObject child = new GameObject(strName);
        child.transform.SetParent(tfParent);
        child.layer = tfParent.gameObject.layer;
        child.transform.localPosition = Vector3.zero;
        child.transform.localScale = Vector3.one;
        return child;
    }

    public static void addChild(Transform tfParent, GameObject child,bool reset = true)
    {
        if (tfParent == null || child == null)
        {
            return;
        }

        child.transform.SetParent(tfParent);
        // With reset false the child keeps whatever local position and scale SetParent leaves it.
        if (reset)
        {
            child.transform.localPosition = Vector3.zero;
            child.transform.localScale = Vector3.one;
        }
    }

    public static void setDepth(GameObject gameObject, UIDepth.SortingLayerName sortLayer, int layer)
    {
        if (gameObject == null)
        {
            return;
        }       
        
        Renderer[] renderers = gameObject.GetComponentsInChildren<Renderer>();

        for (int i = renderers.Length - 1; i >= 0; i--)
        {
            // Only values above the enum's default change renderers; the default value leaves
            // every sorting layer as it was.
            if (sortLayer > default(UIDepth.SortingLayerName))
            {
                renderers[i].sortingLayerName = EnumTool.GetDescription(sortLayer);
            }
        }
    }
}
