/*
 * Collects three text entries, checks them, and on success sends a ReqModifyBankPwd request with
 * the trimmed old and new values, then empties the fields. Awake binds the child fields and the
 * button. It also attaches a TrackEventTorpedo call to the end of editing in each field. A button
 * click logs its own event before validating. Validation shows a localized notice for the first
 * failing check and stops there, so at most one message appears per click.
 */
using QWLib;
using UnityEngine;
using UnityEngine.UI;

public class TorpedoGivePwdPanel : QWMonoBehaviour
{
	private InputField _inputOldPwd;
	private InputField _inputNewPwd;
	private InputField _inputNewPwdComfirm;
	private QWButton _btnModify;
	/// <summary>
	/// Each onEndEdit listener only logs a tracking event. Validation runs only on the button
	/// click, not as the user types.
	/// </summary>
	private void Awake()
	{
		_inputOldPwd = UITools.findChild<InputField>(_transform, "OldPwd");
		_inputOldPwd.onEndEdit.AddListener(delegate
		{
			ManagerBase<TrackEventManager, ITrackEventManager>.Instance.TrackEventTorpedo(TrackEventID.ID_9020020);
		});
		_inputNewPwd = UITools.findChild<InputField>(_transform, "NewPwd");
		_inputNewPwd.onEndEdit.AddListener(delegate
		{
			ManagerBase<TrackEventManager, ITrackEventManager>.Instance.TrackEventTorpedo(TrackEventID.ID_9020021);
		});
		_inputNewPwdComfirm = UITools.findChild<InputField>(_transform, "NewPwdComfirm");
		_inputNewPwdComfirm.onEndEdit.AddListener(delegate
		{
			ManagerBase<TrackEventManager, ITrackEventManager>.Instance.TrackEventTorpedo(TrackEventID.ID_9020022);
		});
		_btnModify = UITools.findChild<QWButton>(_transform, "BtnModify");
		_btnModify.onClickFunc = OnBtnModifyClick;
	}

	private void OnBtnModifyClick()
	{
		// The click is logged before validation, so failed attempts are tracked too.
		ManagerBase<TrackEventManager, ITrackEventManager>.Instance.TrackEventTorpedo(TrackEventID.ID_9020023);
		if (Validation())
		{
			QWPacket.ReqModifyBankPwd reqModifyBankPwd = new QWPacket.ReqModifyBankPwd();
			reqModifyBankPwd.Request(_inputOldPwd.text.Trim(), _inputNewPwd.text.Trim());
			// The fields are cleared right after the request is sent, without waiting for any
			// reply, so the entries are gone whatever the outcome.
			Clear();
		}
	}

	private void Clear()
	{
		_inputOldPwd.text = string.Empty;
		_inputNewPwd.text = string.Empty;
		_inputNewPwdComfirm.text = string.Empty;
	}

	/// <summary>
	/// Checks run in order: old value present, new value present, new length within characterLimit,
	/// new length at least 6, and confirmation equal to the new value.
	/// </summary>
	private bool Validation()
	{
		if (string.IsNullOrEmpty(_inputOldPwd.text))
		{
			MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(10010003));
			return false;
		}
		if (string.IsNullOrEmpty(_inputNewPwd.text))
		{
			MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(10010003));
			return false;
		}
		if (_inputNewPwd.text.Length > _inputNewPwd.characterLimit)
		{
			MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(10010009));
			return false;
		}
		// Example: a five-character new value gets past the upper-bound check but stops here with
		// message 10010009.
		if (_inputNewPwd.text.Length < 6)
		{
			MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(10010009));
			return false;
		}
		// The comparison is an exact ordinal match of the raw text, so case or spacing differences
		// fail.
		if (!_inputNewPwd.text.Equals(_inputNewPwdComfirm.text))
		{
			MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(10010004));
			return false;
		}
		return true;
	}
}
