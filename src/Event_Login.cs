/// <summary>
/// Event keys for connection success, and for login success, failure and completion.
/// </summary>
public enum Event_Login
{
    connectSucc,
    LoginSucc,
    LoginFailed,
    LoginFinshed
}
