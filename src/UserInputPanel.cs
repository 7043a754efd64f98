   /*
    * Routes raw touches to one of three input handlers attached to child objects: a touch handler
    * and left and right joysticks. MobileTouch is polled each Update and calls back into this
    * panel. Down and press events pick the active handler, and lifting the finger hands control
    * back to touch. Switching handlers copies the old handler's state, pauses it, resumes the new
    * one and re-applies auto-fire. Awake must run before Start, because Start initialises
    * whichever handler is current.
    */
   using System.Collections.Generic;
   using UnityEngine;
   using QWData;
   using QWLib;
   using UnityEngine.UI;
   using UnityEngine.EventSystems;
   using LanvoVex;

public class UserInputPanel : QWMonoBehaviour, IUserInputMgr
{
   private TouchBase _touch;
   private IUserInput _touchInput;
   private IUserInput _curInput;
   private IJoyStick _curJoystick;
   private JoystickInput _leftJoyStick;
   private JoystickInput _rightJoyStick;
   private bool _autoFire;

   public IUserInput curInput
   {
      // Falls back to the touch handler when none is set yet.
      get
      {
         if (_curInput == null)
         {
            _curInput = _touchInput;
         }
         return _curInput;
      }
      set
      {
         // Null resets to the touch handler directly, with no state copy or pause/resume.
         if (value == null)
         {
            _curInput = _touchInput;
            curInput.setAutoFire(_autoFire);
            return;
         }
         // Same type means no switch, so repeated press events on one handler don't pause and
         // resume it every frame.
         if (_curInput != null && _curInput.type == value.type)
            return;
         if (_curInput != null)
         {
            // The new handler continues from the old one's state.
            value.state = _curInput.state;
            _curInput.pause();
         }
         _curInput = value;
         _curInput.resume();
         curInput.setAutoFire(_autoFire);
      }
   }

   public bool autoFire
   {
      get { return _autoFire; }
      set
      {
         _autoFire = value;
         // Passed on at once so the active handler reflects the flag.
         curInput.setAutoFire(_autoFire);
      }
   }

   void Awake()
   {
      var touch = _transform.FindChild("Touch");
      if (touch != null)
      {
         _touchInput = touch.gameObject.AddComponent<TouchInput>();
         _touchInput.type = UserInputType.Touch;
      }
      var leftStick = _transform.FindChild("LeftJoyStick");
      if (leftStick != null)
      {
         _leftJoyStick = leftStick.gameObject.AddComponent<JoystickInput>();
         _leftJoyStick.type = UserInputType.LeftJoystick;
      }
      var rightStick = _transform.FindChild("RightJoyStick");
      if (rightStick != null)
      {
         _rightJoyStick = rightStick.gameObject.AddComponent<JoystickInput>();
         _rightJoyStick.type = UserInputType.RightJoystick;
      }

      _touch = new MobileTouch();

      _touch.isOnUI = isOnUI;
      _touch.onDown = onDown;
      _touch.onPress = onPress;
      _touch.onUp = onUp;

      _touch.isOnJoyStick = isOnJoystick;
      _touch.onJoyStickDown = onJoystickDown;
      _touch.onJoyStickPress = onJoystickPress;

      readJoyStickConfig();
   }

   void Start()
   {
      curInput.Init();
   }

   private void readJoyStickConfig()
   {
      showJoyStick(SettingManager.Instance.GetCurInputType);
   }

   /// <summary>
   /// At most one joystick is enabled. Any other type disables both and clears _curJoystick, so
   /// isOnJoystick then returns false. Both joystick children must have been found in Awake.
   /// </summary>
   public void showJoyStick(JoyStickType type)
   {
      _leftJoyStick.isEnable = type == JoyStickType.Left;
      _rightJoyStick.isEnable = type == JoyStickType.Right;

      if (_leftJoyStick.isEnable)
      {
         _curJoystick = _leftJoyStick;
      }
      else if (_rightJoyStick.isEnable)
      {
         _curJoystick = _rightJoyStick;
      }
      else
      {
         _curJoystick = null;
      }                                           
   }

   void Update()
   {
      _touch.Update();
   }


   public bool isOnUI(Vector3 point)
   {
      if (UnityEngine.EventSystems.EventSystem.current == null)
         return false;
      // Raycasts the point against every UI raycaster, and any hit counts as being over UI.
      PointerEventData pEvent = new PointerEventData(UnityEngine.EventSystems.EventSystem.current);
      pEvent.position = new Vector2(point.x, point.y);
      List<RaycastResult> raycastResult = new List<RaycastResult>();
      UnityEngine.EventSystems.EventSystem.current.RaycastAll(pEvent, raycastResult);
      return raycastResult.Count > 0;
   }

   public bool isOnJoystick(Vector3 point)
   {
      if (_curJoystick == null)
         return false;
      return _curJoystick.inSelf(point);
   }

   /// <summary>
   /// Down or press on a joystick makes that stick the active handler before passing the point on.
   /// </summary>
   public bool onJoystickDown(Vector3 point)
   {
      curInput = _curJoystick;
      curInput.down(point);
      return true;
   }

   public bool onJoystickPress(Vector3 point)
   {
      curInput = _curJoystick;
      curInput.press(point);
      return true;
   }

   public bool onDown(Vector3 point)
   {
      curInput = _touchInput;
      curInput.down(point);
      // Touch-down also broadcasts the point as a game event.
      QWLib.EventSystem.SendEvent(Event_GAME.UserTouchInput, point);
      return true;
   }

   public bool onPress(Vector3 point)
   {
      curInput = _touchInput;
      curInput.press(point);
      return true;
   }

   public bool onUp(Vector3 point)
   {
      // The release goes to whichever handler is active, and then control returns to touch.
      curInput.up();
      curInput = _touchInput;
      return true;
   }

   /// <summary>
   /// Pause, resume and init always switch to the touch handler first.
   /// </summary>
   public void resume()
   {
      curInput = _touchInput;
      curInput.resume();
   }

   public void pause()
   {
      curInput = _touchInput;
      curInput.pause();
   }

   public void init()
   {
      curInput = _touchInput;
      curInput.Init();
   }
}
