/*
 * Owns the audio output: an AudioListener, one looping background AudioSource and two SoundList
 * channels for UI and game effects, each on its own child object created in onAwake. Mute and
 * volume settings live in _config. The isMute, backVolume and effectVolume setters store a value
 * there and push it to every source, and SoundList.play reads them back through
 * SoundManager.Instance when it starts an effect. onAwake has to create the children and run
 * _config.init before initSound copies the settings onto them.
 */
using UnityEngine;
using ValbeRo;

namespace QWLib
{
    public class SoundManager : MonoManagerBase<SoundManager, ISoundManager>, ISoundManager
    {
        private AudioListener _listener;

        private SoundConfig _config = new SoundConfig();

        private AudioSource _backAudio;

        private SoundList _uiAudio;

        private SoundList _gameAudio;

        protected override void onAwake()
        {
            base.onAwake();
            // Reuses a listener already on the object and adds one only if none exists.
            _listener = _gameObject.GetComponent<AudioListener>();
            if (_listener == null)
            {
                _listener = _gameObject.AddComponent<AudioListener>();
            }
            _backAudio = UITools.addChild(_transform, "backgroud").AddComponent<AudioSource>();
            _backAudio.loop = true;
            _uiAudio = UITools.addChild(_transform, "uiSound").AddComponent<SoundList>();
            _gameAudio = UITools.addChild(_transform, "gameSound").AddComponent<SoundList>();
            _config.init();
            initSound();
        }

        public void playGame(string name, float volume = 1)
        {
            _gameAudio.play(name, volume);
        }

        public void playUI(string name, float volume = 1)
        {
            _uiAudio.play(name, volume);
        }

        /// <summary>
        /// Example: with backVolume 0.5, playBg(name, 0.6) plays at 0.3. A missing clip returns
        /// without stopping the current track.
        /// </summary>
        public void playBg(string name, float volume = 1)
        {
            var path = PathTool.Combine("Sound", name);
            var clip = ResourceManager.Instance.getResource<AudioClip>(path);
            if (clip == null)
            {
                return;
            }
            _backAudio.clip = clip;
            _backAudio.volume = SoundManager.Instance.backVolume * volume;
            _backAudio.Play();
            ResourceManager.Instance.unloadResource(path);
        }

        /// <summary>
        /// Leaves _config untouched, so isMute still returns the stored value, and effects started
        /// afterwards by SoundList.play take that stored mute state.
        /// </summary>
        public void SetMuteNotSave(bool isMute)
        {
            _uiAudio.setMute(isMute);
            _backAudio.mute = isMute;
            _gameAudio.setMute(isMute);
        }

        public bool isMute
        {
            set
            {
                _config.isMute = value;
                _backAudio.mute = value;
                _uiAudio.setMute(value);
                _gameAudio.setMute(value);
            }
            get
            {
                return _config.isMute;
            }
        }

        /// <summary>
        /// The setter assigns the stored value directly, which replaces any factor passed to
        /// playBg.
        /// </summary>
        public float backVolume
        {
            set
            {
                _config.backVolume = value;
                _backAudio.volume = _config.backVolume;
            }
            get
            {
                return _config.backVolume;
            }
        }

        public float effectVolume
        {
            set
            {
                _config.effectVolume = value;
                _uiAudio.setVolume(_config.effectVolume);
                _gameAudio.setVolume(_config.effectVolume);
            }
            get
            {
                return _config.effectVolume;
            }
        }

        private void initSound()
        {
            _backAudio.mute = _config.isMute;
            _backAudio.volume = _config.backVolume;
            _uiAudio.setMute(_config.isMute);
            _uiAudio.setVolume(_config.effectVolume);
            _gameAudio.setMute(_config.isMute);
            _gameAudio.setVolume(_config.effectVolume);
        }
    }
}
