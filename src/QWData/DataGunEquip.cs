using QWLib;
using static QWLib.Utility;
using UnityEngine;

namespace QWData
{
    public class GunItemEquipInfo
    {
        public uint itemTypeId;    /** 道具ID */
        public uint leftTime;      /** 道具剩余时间 */
        public uint status;        /** 炮台的状态，1：已经装备，2：尚未装备 */
        public uint reverse1;      /** 保留字段 */
        public long recvTime;      /** 炮台的接受时间*/
        public string  reverse2;   /** 保留字段 */

        /// <summary>
        /// Time left now, as the server-sent leftTime minus the time since recvTime. If more time
        /// has passed than leftTime, the result is 0.
        /// </summary>
        public uint remainTime()
        {
            uint passed = (uint)DateTimeTool.TimePassed(recvTime);
            return passed >= leftTime ? 0u : leftTime - passed;
        }
    }

    public class DataGunEquip : DataDictModule<DataGunEquip, GunItemEquipInfo>
    {
        public DataGunEquip() : base()
        {

        }

        public override void OnEnterGame()
        {
            base.OnEnterGame();
            // Equip data is cleared when entering a game. It is refilled from the next
            // equipped-items list.
            this.Clear();
        }
        public override void OnEnterHall()
        {   
            base.OnEnterHall();
        }
    }
}
