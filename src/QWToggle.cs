 /*
  * Drives one tab of a tabbed panel. It decides from a switch code whether the tab may appear, and
  * swaps its button sprite between on and off art chosen by its position in the row. It also shows
  * or hides the button and a linked page. Awake caches the Image and QWButton from _gameObject,
  * and setPic and the title methods skip their work when those components are absent. isShow reads
  * false until CanShow runs, since CanShow is the only writer of _isShow.
  */
 using UnityEngine;
 using UnityEngine.UI;
 using QWData;
 using System.Runtime.CompilerServices;

 public class QWToggle : QWMonoBehaviour
 {
     /// <summary>
     /// Position of the tab in its row, which selects one of three sprite pairs in setPic; Unknown
     /// yields no sprite change.
     /// </summary>
     public enum Location
     {
         Unknown = -1,
         Header = 0,
         Middle = 1,
         Tailer = 2,
     }

     [HideInInspector]
     public int index;

     [HideInInspector]
     public Location location;

     public GameObject pageObj;

     private bool _isShow = false;
     public bool isShow
     {
         [MethodImpl(MethodImplOptions.NoInlining)]
         get { return _isShow; }
     }

     public SwitchDefine switchCode;

     private Image _btnImage;

     private QWButton _btn;

     [MethodImpl(MethodImplOptions.NoInlining)]
     void Awake()
     {
         _btnImage = _gameObject.GetComponent<Image>();
         _btn = _gameObject.GetComponent<QWButton>();
         if (_btn.IsNullOrDestroyed())
             return;
         // Plain assignment replaces any handler already on the button rather than adding to it.
         _btn.onClickFunc                   =  OnClick;
     }

     [MethodImpl(MethodImplOptions.NoInlining)]
     void OnClick()
     {
     }

     [MethodImpl(MethodImplOptions.NoInlining)]
     public bool CanShow()
     {
         // 某些界面暂时不开放，此站点无相应界面或活动
         if ((int)switchCode == 0)
             _isShow = true;
         else
             _isShow = DataModule<DataSwitch>.Instance.SwitchFlag(switchCode, false);
         return _isShow;
     }

     [MethodImpl(MethodImplOptions.NoInlining)]
     public void SetActive(bool isActive)
     {
         setPic(isActive, location);
     }

     [MethodImpl(MethodImplOptions.NoInlining)]
     public void HideTitle()
     {
         // Both title methods reset the button to its inactive art before changing the button's
         // visibility.
         setPic(false, location);
         if (!_btn.IsNullOrDestroyed())
        {
            _btn.gameObject.SetActive(false);
        }
     }
     [MethodImpl(MethodImplOptions.NoInlining)]
     public void ShowTitle()
     {
         setPic(false, location);
       
        if (!_btn.IsNullOrDestroyed())
        {
            _btn.gameObject.SetActive(true);
        }
     }
     [MethodImpl(MethodImplOptions.NoInlining)]
     public void ShowPage()
     {
         if (!pageObj.IsNullOrDestroyed())
             pageObj.SetActive(true);
     }
     
     [MethodImpl(MethodImplOptions.NoInlining)]
     public void HidePage()
     {
         if (!pageObj.IsNullOrDestroyed())
             pageObj.SetActive(false);
     }

     [MethodImpl(MethodImplOptions.NoInlining)]
     private void setPic(bool isActive, Location location)
     {
         if (_btnImage.IsNullOrDestroyed())
             return;

         string tag;
         if (isActive)
         {
             // Example: an active Middle tab resolves to Button_Title2_on, and an inactive one to
             // Button_Title2.
             tag = getActivePic(location);
         }
         else
         {
             tag = getInactivePic(location);
         }

         Debug.Log (tag);

         // An empty name, from Unknown or any value outside the switch, leaves the current sprite
         // untouched.
         if (tag.IsNullOrEmpty())
         {
             return;
         }
         else
             ImageEx.setPic(_btnImage, "Atlas/Common/Common2", tag);
     }

     [MethodImpl(MethodImplOptions.NoInlining)]
     private string getActivePic(Location location)
     {
         switch (location)
         {
             case Location.Header:
                 return "Button_Title_on";
             case Location.Middle:
                 return "Button_Title2_on";
             case Location.Tailer:
                 return "Button_Title3_on";
         }
         return string.Empty;
     }

     [MethodImpl(MethodImplOptions.NoInlining)]
     private string getInactivePic(Location location)
     {
         switch (location)
         {
             case Location.Header:
                 return "Button_Title";
             case Location.Middle:
                 return "Button_Title2";
             case Location.Tailer:
                 return "Button_Title3";
         }
         return string.Empty;
     }
 }
