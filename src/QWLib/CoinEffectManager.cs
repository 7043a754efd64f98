/*
 * Plays coin and gold fly effects on the UI for the current controller. Both effect managers are
 * built lazily on new children of the current window manager's effectList. Each gets the same
 * UIDepth settings, and a new one is built whenever the cached one is null or destroyed. The coin
 * destination is cached from the current controller's CoinTrans. All lookups go through
 * MainController.Instance.curController, so nothing can play before a controller is active.
 */
using UnityEngine;

using QWData;

namespace QWLib
{
    public class CoinEffectManager : MonoManagerBase<CoinEffectManager, ICoinEffectManager>, ICoinEffectManager
    {
        GameCoinEffectMgr _coinmgr;
        DiedEffectMgr _diedMgr;
        Transform _destTrans;

        /// <summary>
        /// The cached CoinTrans is reloaded only when it is null or destroyed. If MainController or
        /// its curController is missing, the stale cache is returned, so callers must still check
        /// the result.
        /// </summary>
        Transform destTrans
        {
            get
            {
                if( _destTrans.IsNullOrDestroyed() )
                {
                    if( SingletonMonoBehaviorNoDestroy<MainController, IMainController>.Instance.IsNullOrDestroyed()
                        || SingletonMonoBehaviorNoDestroy<MainController, IMainController>.Instance.curController.IsNullOrDestroyed() )
                        return _destTrans;

                    _destTrans = SingletonMonoBehaviorNoDestroy<MainController, IMainController>.Instance.curController.CoinTrans;
                }

                return _destTrans;
            }
        }

        /// <summary>
        /// Not cached: the MainController → curController → windowMgr chain is walked on every
        /// call, and null is returned if any link is missing or destroyed.
        /// </summary>
        Transform parentTrans
        {
            get
            { 
                if( SingletonMonoBehaviorNoDestroy<MainController, IMainController>.Instance.IsNullOrDestroyed() 
                    || SingletonMonoBehaviorNoDestroy<MainController, IMainController>.Instance.curController.IsNullOrDestroyed()
                    || SingletonMonoBehaviorNoDestroy<MainController, IMainController>.Instance.curController.windowMgr.IsNullOrDestroyed() )
                    return null;

                return SingletonMonoBehaviorNoDestroy<MainController, IMainController>.Instance.curController.windowMgr.effectList;
            }
        }

        /// <summary>
        /// A new "GoldList" child and DiedEffectMgr are created under parentTrans only when the
        /// cached manager is gone, so repeated calls reuse one instance. Returns null while there
        /// is no effect layer.
        /// </summary>
        DiedEffectMgr diedMgr
        {
            get
            {
                if( _diedMgr.IsNullOrDestroyed() )
                {
                    var parent = parentTrans;
                    if( parent.IsNullOrDestroyed() )
                        return null;

                    var diedEffectGo = UITools.addChild( parent, "GoldList" );
                    _diedMgr = diedEffectGo.AddComponent<DiedEffectMgr>();

                    // Same depth settings as the coin layer: order 1, uiOrder 1, UIEffect sorting
                    // layer.
                    var uiDepth = diedEffectGo.AddComponent<UIDepth>();
                    uiDepth.order = 1;
                    uiDepth.uiOrder = 1;
                    uiDepth.sortLayerNameKey = UIDepth.SortingLayerName.UIEffect;
                }

                return _diedMgr;
            }
        }

        GameCoinEffectMgr coinmgr
        {
            get
            {
                if( _coinmgr.IsNullOrDestroyed() )
                {
                    var parent = parentTrans;
                    if( parent.IsNullOrDestroyed() )
                        return null;

                    var coinEffectGo = UITools.addChild( parent, "CoinList" );
                    _coinmgr = coinEffectGo.AddComponent<GameCoinEffectMgr>();

                    // Horizontal and vertical coin spacing are both set to 0.4 on the new
                    // GameCoinEffectMgr.
                    _coinmgr.coinSpaceX = 0.4f;
                    _coinmgr.coinSpaceY = 0.4f;

                    var uiDepth = coinEffectGo.AddComponent<UIDepth>();
                    uiDepth.order = 1;
                    uiDepth.uiOrder = 1;
                    uiDepth.sortLayerNameKey = UIDepth.SortingLayerName.UIEffect;
                }

                return _coinmgr;
            }
        }

        public void PlayGold( int count = 0 )
        {
            // diedMgr can be null here when there is no effect layer, then nothing is played. count is not used.
            var mgr = diedMgr;
            if( mgr.IsNullOrDestroyed() )
                return;

            // The effect starts at Vector3.zero and uses the same 5 and 2 arguments as every coin
            // overload.
            mgr.playEffect( Vector3.zero, 5, 2, "Gold3" );
        }

        public void PlayCoin( int count = 0 )
        {
            // This overload needs a destination. It returns early when destTrans cannot be
            // resolved and passes only that position to the manager.
            if( destTrans.IsNullOrDestroyed() )
                return;

            coinmgr.playEffect( destTrans.position, 5, 2, "GoldCoin5" );
        }
        
        /// <summary>
        /// The flight starts at from and always ends at the cached destination position.
        /// </summary>
        public void PlayCoin( Vector3 from, int count = 0 )
        {
            if( destTrans.IsNullOrDestroyed() )
                return;

            coinmgr.playEffect( from, destTrans.position, 5, 2, "GoldCoin5" );
        }

        /// <summary>
        /// Both ends are given, so unlike the overloads above, this one does not need destTrans.
        /// </summary>
        public void PlayCoin( Vector3 from, Vector3 to, int count = 0 )
        {
            // Without an existing effect layer, coinmgr is null and nothing is played.
            var mgr = coinmgr;
            if( mgr.IsNullOrDestroyed() )
                return;

            mgr.playEffect( from, to, 5, 2, "GoldCoin5" );
        }

        /// <summary>
        /// col and row go straight to PlayEffectByRowAndCol in place of the 5 and 2 used by the
        /// other overloads.
        /// </summary>
        public void PlayCoin( Vector3 from, Vector3 to, int col, int row )
        {
            var mgr = coinmgr;
            if( mgr.IsNullOrDestroyed() )
                return;

            mgr.PlayEffectByRowAndCol( from, to, col, row, "GoldCoin5" );
        }

        /// <summary>
        /// The target is the coinPoint of the seat that GameController finds for the local user's
        /// uin. Nothing plays if that user has no seat.
        /// </summary>
        public void PlayCoinInGameFromUIToSelf( Vector3 from, int col, int row )
        {
            var userSeat = GameController.getUserSeat( DataUser.Instance.uin );
            if( userSeat.IsNullOrDestroyed() )
                return;

            coinmgr.PlayEffectByRowAndCol( from, userSeat.coinPoint, col, row, "GoldCoin5" );
        }
    }
}
