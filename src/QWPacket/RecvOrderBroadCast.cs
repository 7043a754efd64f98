/*
 * Turns an order-broadcast packet into mall messages. For each entry it asks ItemsManager for the
 * item and, in the callback, formats the player, time and item name. An entry adds a message only
 * if its item comes back non-null. OnRecv returns true without waiting for the callbacks.
 */
using System.Linq;
using System.Text;
using QWLib;
using DG.Tweening;

namespace QWPacket
{
    public class RecvOrderBroadCast : RecvMsgBase
    {
        public RecvOrderBroadCast()
        {
        }
        protected override bool OnRecv()
        {

            FishStructs.OrderBroadcastRespone rsp = new FishStructs.OrderBroadcastRespone(msgdata);
            var count = rsp.vecOrderBroadcast.Count;
            for (int i = 0; i < count; i++)
            {
                // Declared inside the loop, so each callback captures its own entry.
                var info = rsp.vecOrderBroadcast[i];
                QWLib.ItemsManager.Instance.GetBackpackGoodsItemFromServer(info.itemId, (item) =>
                {
                    if (item != null)
                    {
                        var time = info.time;
                        StringBuilder builder = new StringBuilder();
                        builder.Append(info.nick);
                        builder.Append(QWLib.LanguageManager.getValueEx(10200004));
                        // The time string is cut into five pieces, characters 0–3, 4–5, 6–7, 8–9
                        // and 10–11, so it needs at least 12 characters or Substring throws inside
                        // the callback.
                        builder.AppendFormat(QWLib.LanguageManager.getValueEx(10560020), time.Substring(0, 4),
                            time.Substring(4, 2), time.Substring(6, 2), time.Substring(8, 2), time.Substring(10, 2));
                        builder.Append(QWLib.LanguageManager.getValueEx(10200013));
                        builder.Append("|");
                        builder.Append(item.itemName);
                        // addMall drops the text when the TICKET_EXCHANGE switch is off.
                        QWData.DataBroadcast.Instance.addMall(builder.ToString());
                    }
                });
            }
            return true;
        }
    }
}
