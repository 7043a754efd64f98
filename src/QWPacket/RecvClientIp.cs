/*
 * Handles the client-IP reply by storing the raw value and a dotted-string form on ClientInfo,
 * then writing debug output.
 */
using UnityEngine;
using QWLib;
using QWPacket;

namespace QWPacket
{
    public class RecvClientIp : RecvMsgBase
    {
        protected override bool OnRecv()
        {
            FishStructs.ClientIpRespone data = new FishStructs.ClientIpRespone(msgdata);

            ClientInfo.Instance.uIp = data.ip;
            ClientInfo.Instance.strIp = NumberToIP((int)data.ip);

            ClientInfo.Instance.WriteDebug();
            return true;
        }

        private string NumberToIP(int intIPAddress)
        {
            uint address = (uint)intIPAddress;

            uint Div = 256;
            uint Div1 = Div * Div;
            uint Div2 = Div * Div * Div;

            uint part4 = address / Div2;
            uint takenByPart4 = part4 * Div2;

            uint part3 = (address - takenByPart4) / Div1;
            uint takenByParts43 = part3 * Div1 + takenByPart4;

            uint part2 = (address - takenByParts43) / Div;

            uint IpSeg1 = part2 * Div + takenByParts43;

            uint part1 = address - IpSeg1;

            return string.Format("{0}.{1}.{2}.{3}", part1, part2, part3, part4);
        }
    }
}
