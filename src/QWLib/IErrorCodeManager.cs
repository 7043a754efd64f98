/*
 * Maps integer error codes to messages within an ErrorGroup, which defaults to Global.
 */
namespace QWLib
{
    public interface IErrorCodeManager
    {
        string getErrMsg(int code, ErrorGroup group = ErrorGroup.Global);
        void addMsg(int code, string msg, ErrorGroup group = ErrorGroup.Global);
    }
}
