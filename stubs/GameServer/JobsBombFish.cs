// Stand-in for the game server: the bomb fish of the room (tDictFish Type 3 type bomb, 4 freeze bomb, 6 full-screen
// bomb). Their hits come in fields of their own (fishtypedata with fishtypeid, fishscreendata); the room's hit handler
// (JobsGame) scores them here before the plain fish.
using System.Collections.Generic;
using System.Linq;
using FishStructs;
using LanvoVex;

namespace GameServerStub
{
    public sealed partial class GameServer
    {
        /// <summary>
        /// The bombs a bullet hit (under State.Lock). A type bomb (fishtypedata) takes a hit; caught, it takes the live fish of its
        /// Target that fishtypeid lists. A full-screen bomb (fishscreendata) is decided first: caught, it takes the live fish listed
        /// in fishdata; not caught, they take no hit. A freeze bomb (fishscreendata) takes a hit; true when it is caught.
        /// </summary>
        bool BombHits(GameTable t, Dictionary<uint, uint> fish, HitFishRequest req, uint level, HitFishRespone reply)
        {
            if (Hit(t, fish, req.fishtypedata, level, reply))
            {
                tDictFish bomb = State.FishKinds[fish[req.fishtypedata]].Row;
                List<int> target = bomb.parseIntList(bomb.Target);
                foreach (FishData f in req.fishtypeid)
                    if (!t.Dead.Contains(f.fishid) && fish.TryGetValue(f.fishid, out uint type) && target.Contains((int)type))
                        Caught(t, f.fishid, type, level, reply);
            }
            if (!fish.TryGetValue(req.fishscreendata, out uint kind))
                return false;
            bool caught = Hit(t, fish, req.fishscreendata, level, reply);
            if (State.FishKinds[kind].Row.Type != (int)FishType.Fullscreen)
                return caught;
            if (caught)
                foreach (FishData f in req.fishdata)
                    if (!t.Dead.Contains(f.fishid) && fish.TryGetValue(f.fishid, out uint type))
                        Caught(t, f.fishid, type, level, reply);
            req.fishdata.Clear();
            return false;
        }

        /// <summary>A hit on a live fish: caught (and paid) when its hits reach its toughness.</summary>
        bool Hit(GameTable t, Dictionary<uint, uint> fish, uint id, uint level, HitFishRespone reply)
        {
            if (t.Dead.Contains(id) || !fish.TryGetValue(id, out uint type))
                return false;
            int hits = (t.Hits.TryGetValue(id, out int h) ? h : 0) + 1;
            if (hits < State.FishKinds[type].Toughness)
            {
                t.Hits[id] = hits;
                return false;
            }
            Caught(t, id, type, level, reply);
            return true;
        }

        /// <summary>The fish is dead (a boat lives on) and pays its multiple times the bullet's level.</summary>
        void Caught(GameTable t, uint id, uint type, uint level, HitFishRespone reply)
        {
            uint score = State.FishKinds[type].Multiple * level;
            t.Hits.Remove(id);
            if (!State.Deathless(type))
                t.Dead.Add(id);
            reply.fishdata.Add(new FishHitData { fishid = id, score = score });
            reply.score += score;
        }
    }
}
