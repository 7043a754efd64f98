using UnityEngine;
using QWLib;

namespace QWPacket
{
    /// <summary>
    /// The request carries no fields; the reply is handled by RecvQueryVipFishReward.
    /// </summary>
    public class ReqQueryVipFishReward : ReqMsgBase
    {
        
    }
}
