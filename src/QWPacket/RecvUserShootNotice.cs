/*
 * Data holders: HitFishScore pairs a fish id with a score, and UserUseItem records a user's item
 * use, the gun, and the resulting fish scores.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace QWPacket
{
    // 射过来的子打中了
    public class HitFishScore
    {
        public UInt32 fishId;
        public UInt32 score;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public HitFishScore()
        {
        }
    }
    public class UserUseItem
    {
        public UInt32 ItemType;
        public UInt32 uin;
        public UInt32 gunId;
        public List<HitFishScore> fishs = new List<HitFishScore>();
    }
}
