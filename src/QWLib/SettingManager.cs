/*
 * Holds the joystick type in memory and loads it from the stored "joyStickFlag" integer at Init.
 * SetInputType saves the new type and, only when the Game scene is active, tells the input manager
 * to show it.
 */
using static QWLib.Utility;
using UnityEngine.SceneManagement;

namespace QWLib
{
    public class SettingManager : ManagerBase<SettingManager, ISettingManager>, ISettingManager
    {
        private JoyStickType _type;

        public JoyStickType GetCurInputType
        {
            get
            {
                return _type;
            }
        }

        public override void Init()
        {
            // A missing key yields 0, which is cast straight to the enum.
            _type = (JoyStickType)Utility.SettingTool.ReadInt("joyStickFlag", 0);
        }

        public void SetInputType(JoyStickType type)
        {
            _type = type;
            Utility.SettingTool.Save("joyStickFlag", (int)type);
            Scene scene = SceneManager.GetActiveScene();
            if (scene.name == "Game")
            {
                GameController.Instance.inputMgr.showJoyStick(_type);
            }
        }
    }
}
