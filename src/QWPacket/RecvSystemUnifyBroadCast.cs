/*
 * Decodes a unified broadcast packet into a BroadcastModel, passes it to DataNewBroadcast, and
 * always returns true.
 */
using FishStructs;
using QWData;
using QWLib;
using static QWLib.Utility;

namespace QWPacket
{
    // 广播
    public class RecvSystemUnifyBroadCast : RecvMsgBase
    {
        protected override bool OnRecv()
        {
            var model = new protoSystemUnifyBroadcast(msgdata);

            BroadcastModel data = new BroadcastModel();
            // Unknow and Normal are passed as defaults; Unknow is not among the functions
            // DataNewBroadcastList queues.
            data.func = EnumTool.GetEnumValue<BroadcastFunc>((int)model.func, BroadcastFunc.Unknow);
            // Position stays a raw int, later matched bit by bit against each queue's position.
            data.pos = (int)model.postion;
            data.style = EnumTool.GetEnumValue<BroadcastStyle>((int)model.style, BroadcastStyle.Normal);

            // 单条数据
            data.content = model.content;
            // 多条数据
            data.contentList = model.contentList;

            DataModule<DataNewBroadcast>.Instance.AddBroadcast(data);
            return true;
        }
    }
}
