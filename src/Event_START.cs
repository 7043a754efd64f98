/// <summary>
/// Event keys for the startup stages: init, download, unzip, finish, nothing and failure.
/// </summary>
public enum Event_START
{
    Init,
    InitSucc,
    DownStart,
    Downloading,
    DownFinish,
    UnZipStart,
    UnZipFinish,
    Finish,
    Nothing,
    Failed
}
