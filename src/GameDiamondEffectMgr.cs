/*
 * Listens for the fish diamond event and sends a diamond effect from the caught fish to the
 * winning player's gun point. The handler unpacks the message, finds the seat by player id and the
 * fish by instance id, and passes the positions, amount and prefab name to a coroutine. That
 * coroutine waits createDelay seconds, fetches the effect, then sets its number, destination and
 * start position.
 */
using UnityEngine;
using System.Collections;
using QWLib;

public class GameDiamondEffectMgr : BaseEffectMgr, IGameDiamondEffectMgr
{
    [SerializeField] public float offsetX;
    [SerializeField] public float offsetY;

    [SerializeField] public float createDelay;

    protected override void onStart()
    {
        base.onStart();

        _resPath = "GameScene/DiamondEffect";

        Register((System.Enum)Event_GAME.FishDiamondEffectNotify, new OnEventFunc(PlayEffect));
    }

    public void PlayEffect(int id, object param)
    {
        FishStructs.protoUserGainMoneyNotify result = (FishStructs.protoUserGainMoneyNotify)param;
        if (result == null) return;
        ISeatInfo seat = GameController.getUserSeat(result.uin);

        IGameFish fish = GameSceneMgr.Instance.FishMgr.getFish(result.fishInsId);
        // If the fish or the seat is already gone when the event arrives, no effect is shown.
        if (fish.IsNullOrDestroyed()) return;
        if (seat.IsNullOrDestroyed()) return;

        PlayEffect(fish.position, seat.gunPoint, result.money,"DiamondEffect");
    }

        public void PlayEffect(Vector3 from, Vector3 To, uint Num,string prefab)
        {
            Create(from, To, Num, prefab);
        }

        void Create(Vector3 from, Vector3 To, uint Num,string prefab)
        {
            StartCoroutine(CreatePoc(from, To, Num,prefab));
        }

        IEnumerator CreatePoc(Vector3 from, Vector3 To, uint Num, string prefab)
        {
            yield return new WaitForSeconds(createDelay);
            GameDiamondEffect GameDE = getEffect<GameDiamondEffect>(prefab);
            // Because the fetch happens after the delay, a missing effect simply ends the
            // coroutine.
            if (GameDE.IsNullOrDestroyed()) yield break;

            GameDE.SetNumber(Num);
            GameDE._to = To;
            GameDE.transform.position = from;
            // Moves the effect to the end of its parent's child list.
            GameDE.transform.SetAsLastSibling();

            yield break;
        }

}
