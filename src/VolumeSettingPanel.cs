/*
 * Binds the background and effects volume sliders and a mute toggle straight to SoundManager, with
 * no confirm step, so each change is written at once. Start loads the current values, and muting
 * also swaps the toggle images and locks both sliders.
 */
using UnityEngine;
using UnityEngine.UI;
using QWLib;

public class VolumeSettingPanel : MonoBehaviour
{
    private Slider _bgmVolumeSlider;
    private Slider _effectsVolumeSlider;
    private Toggle _muteToggle;
    private Image _muteOnImage;
    private Image _muteOffImage;
    private void Awake()
    {
        _bgmVolumeSlider = transform.FindChild<Slider>("BgmVolume/Slider");
        _effectsVolumeSlider = transform.FindChild<Slider>("EffectsVolume/Slider");
        _muteToggle = transform.FindChild<Toggle>("MuteToggle");
        _muteOnImage = transform.FindChild<Image>("MuteToggle/MuteOn");
        _muteOffImage = transform.FindChild<Image>("MuteToggle/MuteOff");

        _bgmVolumeSlider.onValueChanged.AddListener(OnBgmSliderValueChange);
        _effectsVolumeSlider.onValueChanged.AddListener(OnEffectsSliderValueChange);
        _muteToggle.onValueChanged.AddListener(OnMuteToggleValueChange);
    }

	private void Start ()
	{
	    // Assigning slider values fires their listeners, which write the same values back to
	    // SoundManager.
	    SetVolumeSliderValue();
	    _muteToggle.isOn = SoundManager.Instance.isMute;
	    // Setting isOn fires the toggle listener only when the value changes, so the images are
	    // set here explicitly for the case where it already matches.
	    SetMuteImage(SoundManager.Instance.isMute);
	}

    private void SetVolumeSliderValue()
    {
        _bgmVolumeSlider.value = SoundManager.Instance.backVolume;
        _effectsVolumeSlider.value = SoundManager.Instance.effectVolume;
    }

    public void OnBgmSliderValueChange(float value)
    {
        SoundManager.Instance.backVolume = _bgmVolumeSlider.value;
    }

    private void OnEffectsSliderValueChange(float value)
    {
        SoundManager.Instance.effectVolume = _effectsVolumeSlider.value;
    }

    private void OnMuteToggleValueChange(bool isClicked)
    {
        SoundManager.Instance.isMute = isClicked;
        SetMuteImage(isClicked);
    }

    private void SetMuteImage(bool isMute)
    {
        _muteOnImage.gameObject.SetActive(isMute);
        _muteOffImage.gameObject.SetActive(!isMute);
        // The sliders stay locked while muted, so the volume cannot be changed then.
        _bgmVolumeSlider.interactable = !isMute;
        _effectsVolumeSlider.interactable = !isMute;
    }
}
