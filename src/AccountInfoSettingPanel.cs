/*
 * Settings panel that links the sound volume sliders, the mute toggle and the joystick-side
 * controls to SoundManager and SettingManager. Awake finds the child controls by fixed paths and
 * attaches handlers. Start then loads the stored values into the controls. Later user changes flow
 * back through the handlers to the managers.
 */
using QWLib;
using UnityEngine;
using UnityEngine.UI;

public class AccountInfoSettingPanel : QWMonoBehaviour
{
	private UnityEngine.UI.Slider _bgmVolumeSlider;

	private UnityEngine.UI.Slider _effectsVolumeSlider;

	private UnityEngine.UI.Toggle _muteToggle;

	private UnityEngine.UI.Image _muteOnImage;

	private UnityEngine.UI.Image _muteOffImage;

	private QWButton _btnCheckBox;

	private UnityEngine.UI.Slider _joyStickSlider;

	private GameObject _goTick;

	/// <summary>
	/// Current joystick choice. None hides the side slider and the tick; Left and Right map to
	/// slider values 0 and 1.
	/// </summary>
	private JoyStickType _joyStickType;

	private void Awake()
	{
		// Handlers are attached before Start, so Start's assignments can raise them and write
		// unchanged values back to the managers.
		_bgmVolumeSlider = base.transform.FindChild<UnityEngine.UI.Slider>("BgmVolume/Slider");
		_bgmVolumeSlider.onValueChanged.AddListener(OnBgmSliderValueChange);
		_effectsVolumeSlider = base.transform.FindChild<UnityEngine.UI.Slider>("EffectsVolume/Slider");
		_effectsVolumeSlider.onValueChanged.AddListener(OnEffectsSliderValueChange);
		_muteToggle = base.transform.FindChild<UnityEngine.UI.Toggle>("MuteToggle");
		_muteToggle.onValueChanged.AddListener(OnMuteToggleValueChange);
		_muteOffImage = base.transform.FindChild<UnityEngine.UI.Image>("MuteToggle/MuteOff");
		_muteOnImage = base.transform.FindChild<UnityEngine.UI.Image>("MuteToggle/MuteOn");
		_btnCheckBox = base.transform.FindChild<QWButton>("CheckBox");
		_goTick = _btnCheckBox.transform.FindChild("Tick").gameObject;
		_joyStickSlider = base.transform.FindChild<UnityEngine.UI.Slider>("Slider");
		_joyStickSlider.onValueChanged.AddListener(OnSliderValueChange);
		_btnCheckBox.onClickFunc = OnCheckBoxClicked;
	}

	private void Start()
	{
		_muteToggle.isOn = MonoManagerBase<SoundManager, ISoundManager>.Instance.isMute;
		SetVolumeSliderValue();
		SetMuteImage(MonoManagerBase<SoundManager, ISoundManager>.Instance.isMute);
		_joyStickType = ManagerBase<SettingManager, ISettingManager>.Instance.GetCurInputType;
		SetJoyStickStatu();
	}

	private void SetVolumeSliderValue()
	{
		_bgmVolumeSlider.value = MonoManagerBase<SoundManager, ISoundManager>.Instance.backVolume;
		_effectsVolumeSlider.value = MonoManagerBase<SoundManager, ISoundManager>.Instance.effectVolume;
	}

	public void OnBgmSliderValueChange(float value)
	{
		// Reads the slider itself rather than the argument. Both are equal when the slider raises
		// the event.
		MonoManagerBase<SoundManager, ISoundManager>.Instance.backVolume = _bgmVolumeSlider.value;
	}

	private void OnEffectsSliderValueChange(float value)
	{
		MonoManagerBase<SoundManager, ISoundManager>.Instance.effectVolume = _effectsVolumeSlider.value;
	}

	private void OnMuteToggleValueChange(bool isClicked)
	{
		MonoManagerBase<SoundManager, ISoundManager>.Instance.isMute = isClicked;
		SetMuteImage(isClicked);
	}

	private void SetMuteImage(bool isMute)
	{
		_muteOnImage.gameObject.SetActive(isMute);
		_muteOffImage.gameObject.SetActive(!isMute);
		// While muted, both volume sliders are locked so their values cannot change.
		_bgmVolumeSlider.interactable = !isMute;
		_effectsVolumeSlider.interactable = !isMute;
	}

	private void SetJoyStickStatu()
	{
		if (_joyStickType == JoyStickType.None)
		{
			_joyStickSlider.gameObject.SetActive(false);
			_goTick.SetActive(false);
		}
		else
		{
			_joyStickSlider.gameObject.SetActive(true);
			_goTick.SetActive(true);
			// Setting the slider value raises OnSliderValueChange when it differs. That reruns
			// this method once and stores the same type, so the second pass changes nothing.
			if (_joyStickType == JoyStickType.Right)
			{
				_joyStickSlider.value = 1f;
			}
			else
			{
				_joyStickSlider.value = 0f;
			}
		}
	}

	private void OnCheckBoxClicked()
	{
		// The checkbox switches the joystick on or off. Turning it on always starts at Left, so an
		// earlier Right choice is not restored.
		if (_joyStickType != JoyStickType.None)
		{
			_joyStickType = JoyStickType.None;
		}
		else
		{
			_joyStickType = JoyStickType.Left;
		}
		SetJoyStickStatu();
		ManagerBase<SettingManager, ISettingManager>.Instance.SetInputType(_joyStickType);
	}

	private void OnSliderValueChange(float value)
	{
		// Exact match only: 1 gives Right, and any other value, such as 0 or 0.5, gives Left.
		if (value == 1f)
		{
			_joyStickType = JoyStickType.Right;
		}
		else
		{
			_joyStickType = JoyStickType.Left;
		}
		SetJoyStickStatu();
		ManagerBase<SettingManager, ISettingManager>.Instance.SetInputType(_joyStickType);
	}
}
