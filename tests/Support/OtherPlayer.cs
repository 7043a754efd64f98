// Test helper: a second player's client on the game port, for the jobs that another player's moves reach.
using System.Linq;
using GameServerStub;
using Xunit;

/// <summary>A second player's client on the game port, speaking the protocol with the project's own message classes.</summary>
public sealed class OtherPlayer : System.IDisposable
{
    readonly System.Net.Sockets.TcpClient _tcp;
    readonly System.IO.Stream _net;
    public uint Uin;

    public OtherPlayer(int port, string device)
    {
        _tcp = new System.Net.Sockets.TcpClient("127.0.0.1", port);
        _net = _tcp.GetStream();
        var key = new FishStructs.protoEncryptKeyNotify();
        key.getData(new FishStructs.ByteArray(Read((uint)FishStructs.MsgType.PROTO_ENCRYPT_KEY_NOTIFY)));
        // a guest login as LoginManager sends it: the signed query, DES-encrypted with the pushed key
        string[] p = { device, "", device, "official_01", "2", "1", "100007650", "0", "2", "1", "1.7777778" };
        string sign = State.Md5(string.Concat(p) + State.LoginSignSalt);
        string query = "account=" + p[0] + "&passwd=&deviceid=" + p[2] + "&channel=" + p[3] + "&source=" + p[4] + "&accountType=" + p[5]
            + "&version=" + p[6] + "&simulator=" + p[7] + "&language=" + p[8] + "&logintime=" + p[9] + "&aspect=" + p[10] + "&sign=" + sign;
        using (var des = System.Security.Cryptography.DES.Create())
        {
            des.Key = System.Text.Encoding.UTF8.GetBytes(key.key.Substring(0, 8));
            byte[] plain = System.Text.Encoding.UTF8.GetBytes(query);
            byte[] padded = new byte[(plain.Length + 7) / 8 * 8];
            System.Array.Copy(plain, padded, plain.Length);
            Send(new FishStructs.protoAuthorizeReqV4 { data = System.Convert.ToBase64String(des.EncryptEcb(padded, System.Security.Cryptography.PaddingMode.None)), extend = "" },
                FishStructs.MsgType.PROTO_AUTHREQ_AUTHORIZE_V4);
        }
        var login = new FishStructs.LoginRespone();
        login.getData(new FishStructs.ByteArray(Read((uint)FishStructs.MsgType.LOGIN_RESPONE)));
        Uin = login.uin;
    }

    public void Enter(uint roomId, ushort seat = 4)
    {
        Room room = Game.Server.State.Rooms.Single(r => r.Id == roomId);
        lock (Game.Server.State.Lock) Game.Server.State.Accounts[Uin].Coin = room.MinCoin + 1000;
        // at the seat asked for, else the first free one; by default seat 4 (leftBottom), the last seat the client looks a player up in
        Send(new FishStructs.EnterSpecifySeatRequest { uin = Uin, roomId = roomId, seatId = seat }, FishStructs.MsgType.ENTER_SPECIFY_SEAT_REQUEST);
        Assert.True(Game.Wait(() => Game.Server.State.InRoom.ContainsKey(Uin), 5), "other player seated on the server");
    }

    public void Shoot(uint order, int x, int y)
    {
        Send(new FishStructs.ShootRequest { uin = Uin, order = order, x = x, y = y }, FishStructs.MsgType.SHOOTREQUEST);
    }

    public void Leave()
    {
        Send(new FishStructs.OutGameRequest { uin = Uin }, FishStructs.MsgType.OUTGAMEREQUEST);
    }

    public void Hangup() => _tcp.Close();

    /// <summary>The player whose leave this one is told next.</summary>
    public uint Out()
    {
        var o = new FishStructs.OutGameRespone();
        o.getData(new FishStructs.ByteArray(Read((uint)FishStructs.MsgType.OUTGAMERESPONE)));
        return o.uin;
    }

    public void Send(FishStructs.MsgHead msg, FishStructs.MsgType id)
    {
        msg.protocol_id = (uint)id;
        var ba = new FishStructs.ByteArray();
        msg.packData(ba);
        byte[] bytes = ba.getBytes();
        _net.Write(bytes, 0, bytes.Length);
    }

    /// <summary>Reads frames until one with the id (others are skipped).</summary>
    public byte[] Read(uint id)
    {
        _tcp.ReceiveTimeout = 5000;
        while (true)
        {
            byte[] head = Full(4);
            int len = (head[0] << 24) | (head[1] << 16) | (head[2] << 8) | head[3];
            byte[] frame = new byte[len];
            System.Array.Copy(head, frame, 4);
            System.Array.Copy(Full(len - 4), 0, frame, 4, len - 4);
            if ((uint)((frame[4] << 24) | (frame[5] << 16) | (frame[6] << 8) | frame[7]) == id) return frame;
        }
    }

    byte[] Full(int n)
    {
        byte[] b = new byte[n];
        for (int off = 0; off < n;)
        {
            int r = _net.Read(b, off, n - off);
            if (r <= 0) throw new System.IO.IOException("closed");
            off += r;
        }
        return b;
    }

    /// <summary>Leaves, hangs up, and takes the account off the server again (the session holds one player).</summary>
    public void Dispose()
    {
        if (_tcp.Connected) Leave();
        Assert.True(Game.Wait(() => !Game.Server.State.InRoom.ContainsKey(Uin), 5), "other player left");
        _tcp.Close();
        lock (Game.Server.State.Lock) Game.Server.State.Accounts.Remove(Uin);
    }

    /// <summary>An activity's move, its data as the activity's window sends it (a check-in buy "period,count", a minesweeper
    /// envelope "0|amount,number,thunder" or share "1|id"), with coin coins in hand; the reply's result.</summary>
    public uint Do(uint actiId, string data, uint coin)
    {
        lock (Game.Server.State.Lock) Game.Server.State.Accounts[Uin].Coin = coin;
        Send(new FishStructs.protoOpActiDoRequest { uin = Uin, acti_id = actiId, do_data = data }, FishStructs.MsgType.PROTO_OP_ACTI_DO_REQUEST);
        var r = new FishStructs.protoOpActiDoResponse();
        r.getData(new FishStructs.ByteArray(Read((uint)FishStructs.MsgType.PROTO_OP_ACTI_DO_RESPONSE)));
        return r.result;
    }
}
