/*
 * An iOS SdkBase: config reading builds an IosConfigMgr and calls its readConfig, which does
 * nothing unless overridden. Init registers an IOSLogWriter with the log manager and then reports
 * success to SdkManager at once. getAlnonix hands out AlnonixIos components on the shared game
 * object.
 */
using UnityEngine;
using QWLib;


namespace QWLib
{
    public class IosConfigMgr
    {
        /// <summary>
        /// Virtual, so a subclass can supply the reading; the base version leaves config untouched.
        /// </summary>
        public virtual void readConfig()
        {

        }

    }

    public class IosSdk : SdkBase
    {
        public override void ReadConfig()
        {
            IosConfigMgr config = new IosConfigMgr();
            config.readConfig();
        }
        public override void InitSdk()
        {
            initProducts();

            Singleton<LogManager, ILogManager>.Instance.addEventWriter(new IOSLogWriter());


            // Success is reported in the same call as init, with no asynchronous step before it.
            MonoManagerBase<SdkManager, ISdkManager>.Instance.InitSdKSucc();
        }
        /// <summary>
        /// Same rule as the channel SDK: only index 0, and any earlier AlnonixIos is released first.
        /// </summary>
        public override IAlnonix getAlnonix(int index = 0)
        {
            if (index != 0)
            {
                return null;
            }
            AlnonixIos alnonix = _gameObject.GetComponent<AlnonixIos>();
            if (alnonix != null)
            {
                alnonix.Release();
            }
            return _gameObject.AddComponent<AlnonixIos>();
        }
        private void initProducts()
        {

        }
    }
}
