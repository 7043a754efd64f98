/*
 * Extends the normal seat with gun-limit rules kept in the shared DataGunLimit module. The local
 * player's seat initializes that module on start. The gun up and down buttons step through guns
 * using the module, and show a toast when a step is refused. Score updates for the local user can
 * raise a toast when checkNewAvailableGun reports a new gun, but only while canShowMessage is
 * true.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using QWLib;
using QWData;



public class GunLimitSeatInfo : NormalSeatInfo
{
    protected override void onStart()
    {
        base.onStart();
        if (isSelf)
        {
            // Only the seat belonging to the local player runs Init, so other seats in the room
            // never touch the module's setup.
            QWData.DataModule<DataGunLimit>.Instance.Init();
        }
    }

    public override void showUserScore(QWData.IRoomUser user = null)
    {
        base.showUserScore(user);

        if (user == null)
        {
            return;
        }

        if (!user.isSelf)
        {
            return;
        }

        if (!QWData.DataModule<DataGunLimit>.Instance.canShowMessage)
        {
            return;
        }

        if (!QWData.DataModule<DataGunLimit>.Instance.checkNewAvailableGun())
        {
            return;
        }

        // The flag is cleared before the toast so that later score updates return at the check
        // above while it stays false.
        QWData.DataModule<DataGunLimit>.Instance.canShowMessage = false;
        QWLib.ManagerBase<QWLib.TipsManager, QWLib.ITipsManager>.Instance.CreateToast(QWLib.LanguageManager.getValueEx(11000123));
    }

    /// <summary>
    /// The base button behavior is not run. A false return means the module refused the step, and
    /// the player sees the limit toast instead.
    /// </summary>
    protected override void onBtnGunAddClick()
    {
        if (!QWData.DataModule<DataGunLimit>.Instance.changeNextGun())
        {
            showMessage();
        }
    }

    protected override void onBtnGunSubClick()
    {
        if (!QWData.DataModule<DataGunLimit>.Instance.changePreGun())
        {
            showMessage();
        }
    }

    private void showMessage()
    {
        // The module's rate, multiplied by 100, is inserted into the localized format text.
        var tip = string.Format(QWLib.LanguageManager.getValueEx(11000122), QWData.DataModule<DataGunLimit>.Instance.rate * 100);
        QWLib.ManagerBase<QWLib.TipsManager, QWLib.ITipsManager>.Instance.CreateToast(tip);
    }
}
