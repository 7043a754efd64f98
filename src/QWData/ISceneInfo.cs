/*
 * Contract for the live fishing scene: the current shoal, fish added, removed or marked dead by
 * id, and a freeze flag. It also holds timing values (receive time, used, running and total time),
 * an onUpdate method, and Clear to reset.
 */
using LitJson;
using LanvoVex;

namespace QWData {
    public interface ISceneInfo {
        IShoalInfo getCurShoal();
        void addShoal(ShoalInfo shoal);
        void removeFish(uint fishid);
        long recvTime { get; set; }
        bool isFrozen { get; set; }
        bool nearEndtime { get; }
        bool startMove { get; }
        float useTime { get; set; }
        float runTime { get; }
        float totolTime { get; set; }
        void addDeadFish(uint fishid);
        DataFish getFish(uint fishid);
        void Clear();
        uint id { get; set; }
        string backPic { get; set; }
        void addFish(DataFish fish);
        void onUpdate();
        bool isDead(uint fishid);
    }
}
