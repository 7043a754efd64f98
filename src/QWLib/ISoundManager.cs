/*
 * Sound contract with a mute flag and separate background and effect volumes. Each play call takes
 * a clip name and a volume that defaults to 1.
 */
using UnityEngine;


namespace QWLib
{
	public interface ISoundManager
	{
		bool isMute { get; set; }
		float backVolume { get; set; }
		float effectVolume { get; set; }
		void SetMuteNotSave(bool isMute);
		void playGame(string name, float volume = 1f);
		void playUI(string name, float volume = 1f);
		void playBg(string name, float volume = 1f);
	}
}
