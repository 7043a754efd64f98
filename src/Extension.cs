/*
 * Extension methods that gather shared helpers in one place: a null test that also catches
 * destroyed Unity objects, child lookup and creation under a Transform, and thin forwards to
 * string, enum, date, money and text tools. FindChild and FindChildObj call AddChild when asked to
 * create what is missing. Each of them first checks its input with IsNullOrDestroyed or
 * IsNullOrEmpty.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

public static class Extension
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool IsNullOrDestroyed(this object obj)
    {
        // Catches a true null reference; the Unity check below handles objects whose native side
        // is gone.
        if (object.Equals(obj, null))
        { 
            return true;
        }

        // UnityEngine.Object overloads ==, so a destroyed component or GameObject compares equal
        // to null here although the reference itself is not null.
        if (obj is UnityEngine.Object && (UnityEngine.Object)obj == null)
        {
            return true;
        }

        return false;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool IsNullOrDestroyed<T>(this T obj)
    {
        // Boxing sends the call to the object overload; a boxed value type is never null and never
        // a UnityEngine.Object, so it always yields false.
        return IsNullOrDestroyed((object)obj);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool IsNullOrEmpty(this string obj)
    {
        return string.IsNullOrEmpty(obj);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool Equals(this string obj, string str)
    {
        return string.Equals(obj, str);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static string Format(this string obj, params object[] args)
    {
        return string.Format(obj, args);
    }

    #region Transform Extension
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static T findChild<T>(this Transform transform, string name, bool autoCreate = false) where T : Component
    {
        return UITools.findChild<T>(transform, name, autoCreate);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static MainButton initButton<T>(this Transform parent, string path, SwitchDefine flag = SwitchDefine.None, bool defauleShow = false) where T : WindowBase
    {
        return MainButton.initButton<T>(parent, path, flag, defauleShow);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static T FindChild<T>(this Transform transform, string name, bool autoCreate = false) where T : Component
    {
        // A missing or destroyed parent, or a null or empty name, returns null even when
        // autoCreate is set.
        if (transform.IsNullOrDestroyed() || name.IsNullOrEmpty())
        {
            return null;
        }

        Transform trans = transform.FindChild(name);
        if (!trans.IsNullOrDestroyed())
        {
            T compt = trans.GetComponent<T>();
            // The child exists but lacks the component: with autoCreate one is added to that
            // child, otherwise the null lookup result is returned.
            if (compt == null)
            {
                if (autoCreate)
                {
                    compt = trans.gameObject.AddComponent<T>();
                }
            }

            return compt;
        }
        else
        {
            // There is no such child: autoCreate makes a new child through AddChild and puts the
            // component on it.
            if (autoCreate)
            {
                GameObject obj = transform.AddChild(name);
                return obj.AddComponent<T>();
            }
        }
        return null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static GameObject FindChildObj(this Transform transform, string name, bool autoCreate = false)
    {
        if (transform.IsNullOrDestroyed())
        {
            return null;
        }

        Transform trans;
        // An empty name returns null before autoCreate is looked at, so no unnamed child is ever
        // created.
        if (!name.IsNullOrEmpty())
        {
            trans = transform.FindChild(name);
            if (!trans.IsNullOrDestroyed())
            {
                return trans.gameObject;
            }
            else
            {
                if (autoCreate)
                {
                    GameObject go = transform.AddChild(name);
                    return go;
                }
            }
            return null;
        }
        return null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static GameObject AddChild(this Transform parentTransform, string objName)
    {
        GameObject obj = new GameObject(objName);
        //设置为当前层
        obj.layer = parentTransform.gameObject.layer;
        // SetParent keeps the world placement, so local scale and position are reset after it to
        // put the child at the parent's origin at unit scale; rotation is left as SetParent set
        // it.
        obj.transform.SetParent(parentTransform);
        obj.transform.localScale = Vector3.one;
        obj.transform.localPosition = Vector3.zero;

        return obj;
    }
    #endregion

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void DestroyChildrens(this Transform t)
    {
        foreach (Transform child in t)
        {
            // Destroy takes effect at the end of the frame, so the children stay enumerable and
            // counted until then.
            UnityEngine.Object.Destroy(child.gameObject);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static T GetEnumValue<T>(this int value, T defValue) where T : struct, IConvertible
    {
        return QWLib.Utility.EnumTool.GetEnumValue<T>(value, defValue);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static T GetEnumValue<T>(this short value, T defValue) where T : struct, IConvertible
    {
        return QWLib.Utility.EnumTool.GetEnumValue<T>(value, defValue);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static string GetDescription(this Enum value)
    {
        return QWLib.Utility.EnumTool.GetDescription(value);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static DateTime UnixTimestampToDateTime(this uint timestamp)
    {
        return QWLib.Utility.DateTimeTool.UnixTimestampToDateTime(timestamp);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static string formateMoney(this uint money, GlobalTool.FormateMoneyType type = GlobalTool.FormateMoneyType.TypeChinessForShort)
    {
        return GlobalTool.formateMoney(money, type);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool IsPhoneNum(this string phone)
    {
        return GlobalTool.IsPhoneNum(phone);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static float lengthOfText(this UnityEngine.UI.Text text, string str = "")
    {
        return GlobalTool.lengthOfText(text, str);
    }
}
