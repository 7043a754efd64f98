/*
 * Handles the server's system broadcast packet by routing its text by type. Types 1, 2, 4 and 6
 * push the text into both the catch-fish and mall queues of DataBroadcast. The mall copy gets a
 * trailing '|', so the mall item's two-part format sees an empty second part. Type 3 feeds only
 * the catch-fish queue. Types 1 and 2 need the TORPEDO switch to equal 1, and type 6 needs the
 * BOCAKE flag. Types 1000 and 1010 only raise events, and other types are ignored.
 */
using FishStructs;
using QWData;
using QWLib;

namespace QWPacket {
    public class RecvSystemBroadcastRespone : RecvMsgBase {

        protected override bool OnRecv() {
            SystemBroadcastRespone res = new SystemBroadcastRespone(msgdata);
            switch(res.type) {
            case 1:
                if(!string.IsNullOrEmpty(res.data)) {
                    if(DataModule<DataSwitch>.Instance.getValue(SwitchDefine.TORPEDO) == 1) {
                        DataModule<DataBroadcast>.Instance.addCatchFish(res.data);
                        DataModule<DataBroadcast>.Instance.addMall(res.data + "|");
                    }
                }
                break;
            case 2:
                if(!string.IsNullOrEmpty(res.data)) {
                    if(DataModule<DataSwitch>.Instance.getValue(SwitchDefine.TORPEDO) == 1) {
                        DataModule<DataBroadcast>.Instance.addCatchFish(res.data);
                        DataModule<DataBroadcast>.Instance.addMall(res.data + "|");
                    }
                }
                break;
            case 3:
                if(!string.IsNullOrEmpty(res.data)) {
                    DataModule<DataBroadcast>.Instance.addCatchFish(res.data);
                }
                break;
            case 4:
                if (!string.IsNullOrEmpty(res.data)) {
                    DataModule<DataBroadcast>.Instance.addCatchFish(res.data);
                    DataModule<DataBroadcast>.Instance.addMall(res.data + "|");
                }
                break;
            case 6:
                if(!string.IsNullOrEmpty(res.data)) {
                    if(DataModule<DataSwitch>.Instance.SwitchFlag(SwitchDefine.BOCAKE, false)) {
                        DataModule<DataBroadcast>.Instance.addCatchFish(res.data);
                        DataModule<DataBroadcast>.Instance.addMall(res.data + "|");
                        // The raw text is also forwarded to Event_BoCake.RecvBroadCast listeners.
                        EventSystem.SendEvent(Event_BoCake.RecvBroadCast, res.data);
                    }
                }
                break;
            case 1000:
                EventSystem.SendEvent(Event_Commen.NotifyTime_00_00, null);
                break;
            case 1010: // 启用新的语言包，通知客户端更新.
                EventSystem.SendEvent(Event_Commen.NotifyUpdateLanguage, null);
                break;
            }
            // Returns true for every type, including unknown types and empty data.
            return true;
        }
    }
}
