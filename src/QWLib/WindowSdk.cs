/*
 * SDK for Windows builds. Reading config loads the JSON config, and initialization reports success
 * at once with no setup. getAlnonix supplies the PC purchase component.
 */
using UnityEngine;
using Beebyte.Obfuscator;

namespace QWLib 
{
    public class WindowSdk : SdkBase
    {
        public WindowSdk() 
        {
            
        }

        public override void ReadConfig()
        {
            ManagerBase<ConfigManager, IConfigManager>.Instance.ReadJsonConfig();
        }

        public override void InitSdk()
        {
            MonoManagerBase<SdkManager, ISdkManager>.Instance.InitSdKSucc();
        }

        /// <summary>
        /// Index 0 releases any AlnonixPC already on the shared game object, then adds a fresh one,
        /// so repeated calls don't stack components. Any other index returns null.
        /// </summary>
        public override IAlnonix getAlnonix(int index = 0)
        {
            AlnonixPC pc = _gameObject.GetComponent<AlnonixPC>();
            switch(index)
            {
                case 0:
                {
                    if (pc != null)
                        pc.Release();

                    return _gameObject.AddComponent<AlnonixPC>();
                }
            }
            return null;
        }

    }
}
