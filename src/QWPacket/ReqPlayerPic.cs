/*
 * Declares a request type that adds no members to ReqMsgBase.
 */
using QWLib;
using QWData;
using UnityEngine;
namespace QWPacket
{
    public class ReqPlayerPic:ReqMsgBase
    {
    }
}
