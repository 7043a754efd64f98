 /*
  * Parses a verification-code response and reports the outcome. PwdResetManager is told about
  * every response before the result is checked. A result of 0 starts the cooldown, raises
  * recvVerifyCodeNotify and shows a success message. Four known error codes each show their own
  * message, and any other result shows nothing. The method returns true for every result.
  */
 using System;
 using UnityEngine;
using QWLib;
using QWData;
using FishStructs;
 namespace QWPacket
 {
 	public class RecvVerifyCode : RecvMsgBase    
	{
		protected override bool OnRecv()
		{
			protoVerifyCodeResponseV2 rsp = new protoVerifyCodeResponseV2(msgdata);
			QWLib.ManagerBase<PwdResetManager, IPwdResetManager>.Instance.OnRecvGetVerifyCodeResult();
			if(rsp.result == 0)
			{
				// This is where the cooldown that VerifyCodeManager.IsCountDown checks actually
				// begins.
				QWLib.ManagerBase<VerifyCodeManager, IVerifyCodeManager>.Instance.ReqVerifyCodeTime = DateTime.Now;
				QWLib.EventSystem.SendEvent(Event_UI.recvVerifyCodeNotify);
				MessageNotify.Instance.showMessageNotify(QWLib.LanguageManager.getValueEx(10010021));
			}
			else if (-132 == rsp.result)
			{
				MessageNotify.Instance.showMessageNotify(QWLib.LanguageManager.getValueEx(10010026));
			}
			else if(-2 == rsp.result)
			{
				MessageNotify.Instance.showMessageNotify(QWLib.LanguageManager.getValueEx(10010023));
			}
			else if(206 == rsp.result)
			{
				MessageNotify.Instance.showMessageNotify(QWLib.LanguageManager.getValueEx(10010024));
			}
			else if(-129 == rsp.result)
			{
				MessageNotify.Instance.showMessageNotify(QWLib.LanguageManager.getValueEx(10010025));
			}
			return true;
		}
	}
}
