/*
 * Sends one heartbeat request and checks that the server echoes it back as a recvHeartBeat event
 * whose parameter equals the value sendRequest returned.
 */
using QWLib;
using Xunit;

/// <summary>The parts the jobs rest on: the heartbeat's request.</summary>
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
}
