/*
 * Downloads text, keeps it in strContent, writes it to filePath when UseCache is on, and reports
 * Succ or Error through onCallback.
 */
using System.IO;
using QWLib;

namespace ValbeRo
{
    public class HttpTxt : HttpFile
    {
        public HttpTxt()
        {

        }

        protected override void onRecvData()
        {
            if (_www.text.IsNullOrDestroyed())
                CallBack(HttpResult.Error);
            else
            {
                strContent = _www.text;
                saveFile(filePath);
                CallBack(HttpResult.Succ);
            }
        }

        /// <summary>
        /// Writes only when caching is on and nothing exists at path; an existing file counts as
        /// success and is left unchanged.
        /// </summary>
        public override bool saveFile(string path, bool bOverride = false)
        {
            if (!UseCache)
                return false;
            
            if (File.Exists(path))
                return true;

            _filePath = path;
            return saveData(strContent);
        }
    }
}
