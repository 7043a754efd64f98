/*
 * Holds a formation id and the ordered ids of its fish, and Clear resets both so the instance can
 * be reused.
 */
using System;
using System.Collections.Generic;

namespace QWData
{
    public class FormationInfo
    {
        private uint _id;
        private List<uint> _fishList = new List<uint>();

        public uint id
        {
            get
            {
                return _id;
            }
        }

        public void Clear()
        {
            _id = 0;
            _fishList.Clear();
        }

        public void setId(uint id)
        {
            _id = id;
        }

        public uint[] getFishList()
        {
            // Returns a copy, so callers cannot change the internal list; addFish keeps
            // duplicates.
            return _fishList.ToArray();
        }

        public void addFish(uint id)
        {
            _fishList.Add(id);
        }

        public bool containsFish(uint fishid)
        {
            return _fishList.Contains(fishid);
        }
    }
}
