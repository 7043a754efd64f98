using QWLib;
using UnityEngine;
using Xunit;

/// <summary>The parts the jobs rest on: the heartbeat's request, a pooled effect's DOTween sequence.</summary>
public class PartsTests
{
    [Fact]
    public void HeartbeatRequestIsPackedAndEchoedByTheServer()
    {
        Game.ToHall();
        object echoed = null;
        EventSystem.Register(Event_Commen.recvHeartBeat, (id, param) => echoed = param);
        long sent = QWPacket.ReqHeartBeat.sendRequest(7);
        Assert.True(Game.Wait(() => echoed != null, 10));
        Assert.Equal(sent, (long)echoed);
    }

    [Fact]
    public void PooledCoinEffectTweensToItsTargetAndGoesBackToThePool()
    {
        Game.ToHall();
        IPoolManager pool = MonoManagerBase<PoolManager, IPoolManager>.Instance;
        GameObject coin = pool.getGameObject<CoinEffect>("TestCoinEffect");
        Vector3 to = new Vector3(3, 4, 0);
        coin.SetActive(true);
        CoinEffect effect = coin.GetComponent<CoinEffect>();
        effect.jumpValue1 = 1;
        effect.jumpDuration = 0.05f;
        effect.moveDuration = 0.3f;
        effect.play(Vector3.zero, to, 0.1f);
        Assert.True(Game.Wait(() => coin.transform.position.y > 0.5f, 2));
        Assert.True(Game.Wait(() => coin.transform.position.x > 1.5f, 3));
        Assert.True(coin.activeSelf);
        Assert.True(Game.Wait(() => !coin.activeSelf, 3));
        Assert.Same(coin, pool.getGameObject<CoinEffect>("TestCoinEffect"));
        pool.recycle(coin);
    }
}
