// Stand-in for the game server's special fish of the room: the chest (its items dropped into the bag), the
// boat (deathless: each catch pays and it swims on) and the ticket fish (its tickets credited). The god of wealth
// is caught and paid as any fish (JobsGame). Every reply is computed from the request and State.
using System.Collections.Generic;
using System.Linq;
using FishStructs;
using LanvoVex;

namespace GameServerStub
{
    public sealed partial class State
    {
        /// <summary>What a caught chest drops: item type (one the server knows, BagItems) → count.</summary>
        public Dictionary<uint, uint> ChestItems = new Dictionary<uint, uint> { { 4000002, 2 } };

        /// <summary>A boat is never caught for good: each catch pays and it stays alive.</summary>
        public bool Deathless(uint type)
        {
            return FishKinds[type].Row.Type == (int)FishType.Boat;
        }
    }

    public sealed partial class GameServer
    {
        /// <summary>
        /// A chest caught: its items go into the bag (the bag is sent), then the table is told what it dropped
        /// (FISH_GAIN_ITEMS_NOTIFY). A ticket fish caught: DynScore × the gun's level in tens (below 100) or hundreds,
        /// as the client's ticket text shows it, is credited and the purse sent.
        /// </summary>
        void SpecialCatch(Session s, Account a, Seated me, HashSet<uint> deadBefore)
        {
            List<FishHitDataV1> drops = new List<FishHitDataV1>();
            bool tickets = false;
            lock (State.Lock)
            {
                if (!State.SceneFish.TryGetValue(me.Table.SceneId, out Dictionary<uint, uint> fish))
                    return;
                foreach (uint id in me.Table.Dead.Where(id => !deadBefore.Contains(id)))
                {
                    tDictFish row = State.FishKinds[fish[id]].Row;
                    if (row.Type == (int)FishType.Chest)
                    {
                        foreach (KeyValuePair<uint, uint> item in State.ChestItems)
                        {
                            State.AddItem(a, item.Key, item.Value);
                            drops.Add(new FishHitDataV1 { fishid = id, itemTypeId = item.Key, num = item.Value });
                        }
                    }
                    else if (row.Type == (int)FishType.Card)
                    {
                        uint level = State.GunLevels[me.GunId];
                        a.Ticket += (uint)row.DynScore * (level < 100 ? level / 10 : level / 100);
                        tickets = true;
                    }
                }
            }
            if (tickets)
                SendCurrency(s, a);
            if (drops.Count == 0)
                return;
            PushBag(a);
            ToTable(me.Table, MsgType.FISH_GAIN_ITEMS_NOTIFY, () => new protoFishGainItemsNotify { uin = a.Uin, hitData = drops });
        }
    }
}
