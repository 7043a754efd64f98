/*
 * Stores the tables of the high-level room. The table-list reply handler clears it, sets
 * HighRoomID and adds tables, and the window reads them back in sorted order. Login wipes both the
 * ID and the list.
 */
using System.Collections.Generic;
using QWLib;

namespace QWData
{
    //房间信息
    public class DataRoomTable: DataModule<DataRoomTable> {
		public uint HighRoomID { get; set; }   //高级房的ID

        List<RoomTable> _tableList = new List<RoomTable>();

        public override void Clear()
        {
            HighRoomID = 0;
            _tableList.Clear();
        }

        public override void OnLogin()
        {
            base.OnLogin();
            
            Clear();
        }

        public void addTable(RoomTable table)
        {
            // Null tables are skipped, so the list holds only real entries.
            if (table == null) return;

            _tableList.Add(table);
        }

        public RoomTable[] getTableList()
        {
            // The sort happens in place, so the stored order changes for later callers too;
            // ToArray then hands back a separate copy.
            _tableList.Sort((RoomTable a, RoomTable b) =>
            {
                return RoomTable.compFunc(a, b);
            });

            return _tableList.ToArray();
        }
    }
}
