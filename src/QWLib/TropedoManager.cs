/*
 * An empty manager exposing ITropedoManager through its MonoManagerBase base.
 */
using QWData;
using static QWLib.Utility;

namespace QWLib
{
    public class TropedoManager : MonoManagerBase<TropedoManager, ITropedoManager>, ITropedoManager
    {
    }
}
