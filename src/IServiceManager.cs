/// <summary>
/// A single entry point that opens the service.
/// </summary>
public interface IServiceManager
{
    void OpenService();
}
