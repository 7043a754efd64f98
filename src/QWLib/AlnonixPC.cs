/*
 * Handles purchase requests on PC without buying anything. onAlnonix clears the InTuzing flag,
 * shows a localized notice with a confirm button and hides the wait window. It then returns false
 * so no purchase goes ahead.
 */
using QWData;
using UnityEngine;


namespace QWLib
{
    public class AlnonixPC : AlnonixBase
    {

        public AlnonixPC()
            :
            base()
        { }

        protected override bool onAlnonix()
        {
            base.onAlnonix();

            MonoManagerBase<ObdalixManger, IObdalixManger>.Instance.InTuzing = false;

            // The button is set before showNotify so the notice opens with it.
            MessageNotify.Instance.setButton(MessageNotify.ButtonType.Confirm, LanguageManager.getValueEx(2002), null);

            MessageNotify.Instance.showNotify(LanguageManager.getValueEx(10030021), string.Empty, false, true);

            WaitWindow.Instance.hide();

            return false;
        }
    }
}
