/*
 * Picks a head picture from six toggles. On show it copies the user's current picture name into
 * the account manager's TempHeadName and turns on the matching toggle. Confirm sends a head update
 * only when TempHeadName differs from the current picture. The window closes when the account-info
 * update event arrives.
 */
using UnityEngine;
using UnityEngine.UI;
using QWData;
using QWLib;


public class SystemHeadSelectWindow : WindowBase 
{
    /// <summary>
    /// The toggles are in picture order: toggle n matches the picture name ending in n.
    /// </summary>
    Toggle _toggHead1;
    Toggle _toggHead2;
    Toggle _toggHead3;
    Toggle _toggHead4;
    Toggle _toggHead5;
    Toggle _toggHead6;

    protected override void OnInitView()
    {
        base.OnInitView();

        _toggHead1 = UITools.findChild<Toggle>(_window, "headGroud/head1");
        _toggHead2 = UITools.findChild<Toggle>(_window, "headGroud/head2");
        _toggHead3 = UITools.findChild<Toggle>(_window, "headGroud/head3");
        _toggHead4 = UITools.findChild<Toggle>(_window, "headGroud/head4");
        _toggHead5 = UITools.findChild<Toggle>(_window, "headGroud/head5");
		_toggHead6 = UITools.findChild<Toggle>(_window, "headGroud/head6");



		QWButton.initButton (_window.transform, "btnConfirm", changeHead);

		// Closing waits for this event instead of happening right after the request is sent.
		Register (Event_Commen.recvUpdateAccountInfo, RecvUpdate);
    }

	void RecvUpdate(int id, object param)
	{
		Close ();
	}

    protected override void onShow()
    {
        base.onShow();

        SelHead();
    }

    /// <summary>
    /// TempHeadName is reset each time the window is shown, so an unconfirmed earlier choice is
    /// dropped.
    /// </summary>
    void SelHead()
    {
         ManagerBase<AccountManger, IAccountManger>.Instance.TempHeadName = DataModule<DataUser>.Instance.pic;

         if(DataModule<DataUser>.Instance.pic.Equals("头像1"))
         {      
             _toggHead1.isOn = true;
         }
         else if(DataModule<DataUser>.Instance.pic.Equals("头像2"))
         {      
             _toggHead2.isOn = true;
         }
         else if(DataModule<DataUser>.Instance.pic.Equals("头像3"))
         {      
             _toggHead3.isOn = true;
         }  
         else if(DataModule<DataUser>.Instance.pic.Equals("头像4"))
         {      
             _toggHead4.isOn = true;
         } 
         else if(DataModule<DataUser>.Instance.pic.Equals("头像5"))
         {      
            _toggHead5.isOn = true;
         }                
         else if(DataModule<DataUser>.Instance.pic.Equals("头像6"))
         {      
             _toggHead6.isOn = true;
         }
         else
         {
            // A picture name matching none of the six turns on the first toggle. TempHeadName
            // still holds the unmatched name.
            _toggHead1.isOn = true;
         }
    }


	void changeHead()
	{
		// An empty TempHeadName shows a message and sends nothing.
		if (ManagerBase<AccountManger, IAccountManger>.Instance.TempHeadName.IsNullOrEmpty())
		{
			MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(10100044), null);
		}
		else
		{
            if(!ManagerBase<AccountManger, IAccountManger>.Instance.TempHeadName.Equals(DataModule<DataUser>.Instance.pic))
            {
                ManagerBase<AccountManger, IAccountManger>.Instance.UpdateUserInfo(ManagerBase<AccountManger, IAccountManger>.Instance.TempHeadName, UserInfoUpdateOperateCodeType.UpdateHead, string.Empty);
            }
            else
            {
                // When the picture is unchanged, no request is sent and the window closes at once.
                clickClose();
            }
		}
	}
}
