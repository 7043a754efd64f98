/*
 * Holds one fixed type and forwards sendShow to func, which RedDotManager.CreateSender binds to
 * SendEvent, always with the Default group.
 */
namespace QWLib
{
    /// <summary>
    /// 红点发送者
    /// </summary>
    public class RedDotSender : IRedDotSender
    {
        private int _type;

        public OnSendEvent func;

        public RedDotSender(int type)
        {
            _type = type;
        }

        public void sendShow(bool show, int count)
        {
            if (func != null)
            {
                func(_type, show, count,RedDotGroup.Default);
            }
        }
    }
}
