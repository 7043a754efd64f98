/// <summary>
/// Event keys for the update flow: connection, read, real-name and SDK login success.
/// </summary>
public enum Event_Update
{
    connectSucc,
    readSucc,
    realNameSucc,
    recvSDKLoginSucc
}
