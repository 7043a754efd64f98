/*
 * Subclass of AlnonixBase whose onAlnonix only defers to the base, which logs the start and
 * returns false.
 */
using static QWLib.Utility;
using QWData;
using QWLib;

namespace QWLib
{
    public class AlnonixWeb : AlnonixBase
    {
        public AlnonixWeb()
        {
        
        }

        protected override bool onAlnonix()
        {
            return base.onAlnonix();
        }
    }
}
