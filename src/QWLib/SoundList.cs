/*
 * Plays one-shot sound effects on a single GameObject by keeping a stack of idle AudioSource
 * components and adding a new one whenever the stack is empty. play loads the clip through
 * getClip, which caches loaded clips by name. It then sets mute and volume from SoundManager and
 * starts playAudioProc, which waits for the clip to end, disables the source and returns it to the
 * stack. setVolume, setMute and release act on every AudioSource on the object, whether idle or
 * playing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QWLib;

namespace QWLib
{
    public class SoundList : QWMonoBehaviour
    {
        private Dictionary<string, AudioClip> _clipList = new Dictionary<string, AudioClip>();

        private Stack<AudioSource> _audioList = new Stack<AudioSource>();

        /// <summary>
        /// Example: with effectVolume 0.8, play("hit", 0.5) sets the source volume to 0.4.
        /// </summary>
        public bool play(string name, float volume = 1)
        {
            AudioSource audio = null;
            AudioClip clip = null;
            if (_audioList.Count <= 0)
            {
                audio = _gameObject.AddComponent<AudioSource>();
                audio.loop = false;
            }
            else
            {
                audio = _audioList.Pop();
                audio.enabled = true;
            }
            if (audio == null)
            {
                return false;
            }
            clip = getClip(name);
            if (clip == null)
            {
                return false;
            }
            audio.mute = SoundManager.Instance.isMute;
            audio.volume = SoundManager.Instance.effectVolume * volume;
            audio.clip = clip;
            StartCoroutine(playAudioProc(audio));
            return true;
        }

        private IEnumerator playAudioProc(AudioSource audio)
        {
            audio.Play();
            // Waits out the clip length first, then checks each frame in case playback runs past
            // it.
            yield return new WaitForSeconds(audio.clip.length);
            while (audio.isPlaying)
            {
                yield return new WaitForEndOfFrame();
            }
            audio.clip = null;
            audio.enabled = false;
            // Keeps at most 15 idle sources on the stack; a source that finishes when 15 are
            // already idle is destroyed instead.
            if (_audioList.Count >= 15)
            {
                Destroy(audio);
            }
            else
            {
                _audioList.Push(audio);
            }
        }

        private AudioClip getClip(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            if (_clipList.ContainsKey(name))
            {
                return _clipList[name];
            }
            var path = PathTool.Combine("Sound", name);
            var clip = ResourceManager.Instance.getResource<AudioClip>(path);
            // Only a loaded, live clip is cached, so a failed load is tried again on the next call
            // with that name.
            if (!Extension.IsNullOrDestroyed(clip))
            {
                _clipList[name] = clip;
            }
            ResourceManager.Instance.unloadResource(path);
            return clip;
        }

        public void release()
        {
            AudioSource[] audios = _gameObject.GetComponents<AudioSource>();
            var len = audios.Length;
            for (var i = 0; i < len; ++i)
            {
                Destroy(audios[i]);
            }
            _audioList.Clear();
            _clipList.Clear();
        }

        /// <summary>
        /// Assigns value as it is, so the per-call factor given to play is not kept.
        /// </summary>
        public void setVolume(float value)
        {
            AudioSource[] audios = _gameObject.GetComponents<AudioSource>();
            var len = audios.Length;
            for (var i = 0; i < len; ++i)
            {
                audios[i].volume = value;
            }
        }

        public void setMute(bool isMute)
        {
            AudioSource[] audios = _gameObject.GetComponents<AudioSource>();
            var len = audios.Length;
            for (var i = 0; i < len; ++i)
            {
                audios[i].mute = isMute;
            }
        }
    }
}
