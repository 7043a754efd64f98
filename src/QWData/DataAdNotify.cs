/*
 * Holds the ad popup's jump type, jump content and background URL. SetContent converts a raw uint
 * code into a FuncJumpType. Init resets the type to Unkown and the two strings to empty.
 */
using QWLib;
using static QWLib.Utility;

namespace QWData
{
    public class DataAdNotify : DataModule<DataAdNotify>
    {
        private FuncJumpType _adNotifyType;

        public FuncJumpType type
        {
            get { return _adNotifyType; }
        }
        /// <summary>
        /// Unlike type and content, bgUrl has a public setter, so it is filled apart from
        /// SetContent.
        /// </summary>
        public string bgUrl
        {
            get;
            set;
        }

        private string _content;

        public string content
        {
            get { return _content; }
        }

        public void SetContent(uint type, string content)
        {
            // The uint is cast to int for the lookup, and FuncJumpType.Unkown is passed as the
            // fallback value.
            _adNotifyType = EnumTool.GetEnumValue<FuncJumpType>((int)type, FuncJumpType.Unkown);
            this._content = content;
        }

        public override void Init()
        {
            base.Init();
            _adNotifyType = FuncJumpType.Unkown;
            this._content = string.Empty;
            this.bgUrl = string.Empty;
        }
    }
}
