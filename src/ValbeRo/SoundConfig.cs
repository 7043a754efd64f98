/*
 * Keeps the mute flag and the music and effect volumes, and saves each one through SettingTool as
 * soon as it is set. init reads the stored values straight into the fields, so loading saves
 * nothing, and it must run before the getters return stored settings.
 */
namespace ValbeRo
{
    using static QWLib.Utility;
    public class SoundConfig
    {
        private bool _isMute;
        /// <summary>
        /// Saved as 1 or 0, and init treats any stored value other than 1 as unmuted.
        /// </summary>
        public bool isMute
        {
            get
            {
                return _isMute;
            }

            set
            {
                _isMute = value;
                SettingTool.Save( "mute", _isMute ? 1 : 0 );
            }
        }

        private float _backVolume;

        public float backVolume
        {
            get
            {
                return _backVolume;
            }

            set
            {
                _backVolume = value;

                // Clamped to the range 0 to 1 before saving, so 1.3 is kept and saved as 1.
                if( _backVolume > 1f )
                    _backVolume = 1f;
                else if( _backVolume < 0f )
                    _backVolume = 0f;

                SettingTool.Save( "backVolume", _backVolume );
            }
        }

        private float _effectVolume;

        public float effectVolume
        {
            get
            {
                return _effectVolume;
            }

            set
            {
                _effectVolume = value;

                if( _effectVolume > 1f )
                    _effectVolume = 1f;
                else if( _effectVolume < 0f )
                    _effectVolume = 0f;

                SettingTool.Save( "effectVolume", _effectVolume );
            }
        }

        public void init()
        {
            // These defaults apply when nothing is stored: both volumes at 0.8 and sound not
            // muted.
            _backVolume = SettingTool.ReadFloat( "backVolume", 0.8f );
            _isMute = SettingTool.ReadInt( "mute", 0 ) == 1;
            _effectVolume = SettingTool.ReadFloat( "effectVolume", 0.8f );
        }
    }
}
