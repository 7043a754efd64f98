/*
 * Collects the fish one hit touched into a single hit request for the game server. addFish files
 * each fish by type into the request's bill, screen, type or plain fish fields, expands
 * full-screen and type bombs into the fish they affect, and counts each accepted fish. sendReq
 * stamps the user, order and robot flag, and sends only if something was accepted.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using QWLib;

// 命中请求
public class ReqHitFishs : ReqMsgBase
{
    /// <summary>
    /// The cap on accepted fish per instance is set to 5 by the static constructor; once _count
    /// reaches it, addFish ignores further fish.
    /// </summary>
    static int s_maxCatchFishCount;
    int _count;
    private FishStructs.HitFishRequest _req = new FishStructs.HitFishRequest();

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void addFish(GameFish fish)
    {
        FishStructs.FishData data;
        if (fish == null)
            return;
        if (fish.data == null)
            return;
        if (_count >= s_maxCatchFishCount)
            return;

        switch (fish.fishType)
        {
            case FishType.Boat:
            case FishType.Chest:
            case FishType.Card:
            case FishType.Guessing:
            case FishType.RedBag:
            case FishType.TreasureShip:
                // This is a single-value field, so a second fish of these types overwrites the id
                // but still raises the count.
                _req.fishbilldata = fish.data.id;
                _count++;
                break;
            case FishType.FreezenBomb:
                _req.fishscreendata = fish.data.id;
                _count++;
                break;
            case FishType.Fullscreen:
                {
                    _req.fishscreendata = fish.data.id;
                    List<GameFish> inFullScreen = new List<GameFish>();
                    // Every fish that the fish manager reports as on screen is added as plain fish
                    // data, but the bomb counts once; for example, 12 on-screen fish raise _count
                    // by 1.
                    GameController.getSceneMgr().FishMgr.getInFullscreenFish(ref inFullScreen);

                    int size = inFullScreen.Count;
                    for (int i = 0; i < size; i++)
                    {
                        FishStructs.FishData fishData = new FishStructs.FishData();
                        fishData.fishid = inFullScreen[i].data.id;
                        _req.fishdata.Add(fishData);
                    } // end for
                    _count++;
                }
                break;
            case FishType.TypeBomb:
                {
                    _req.fishtypedata = fish.data.id;

                    var mgr = GameController.getSceneMgr().FishMgr;
                    // The fish of the bomb's configured Target type go into fishtypeid, not
                    // fishdata.
                    var typeFish = mgr.getTypeFishes(fish.data.config.Target);
                    using (var it = typeFish.GetEnumerator())
                    {
                        while (it.MoveNext())
                        {
                            FishStructs.FishData item = new FishStructs.FishData();
                            item.fishid = it.Current.data.id;
                            _req.fishtypeid.Add(item);
                        }
                    }
                    _count++;
                }
                break;
            case FishType.Group:
            case FishType.CardShip:
            case FishType.GodOfWealth:
            case FishType.Normal: // 如果该鱼是一条正常的普通鱼
                {
                    data = new FishStructs.FishData();
                    data.fishid = fish.data.id;
                    _req.fishdata.Add(data);
                    _count++;
                }
                break;
        } // end switch
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool sendReq(uint index)
    {
        // An empty request is not sent, and false tells the caller that nothing went out.
        if (_count < 1)
            return false;

        _req.uin = QWData.DataModule<QWData.DataUser>.Instance.uin;
        _req.order = index;
        _req.is_robot = 0;
        return this.Send(_req, ServerType.GAME_SERVER);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    static ReqHitFishs()
    {
        s_maxCatchFishCount = 5;
    }
}
