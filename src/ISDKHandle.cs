/// <summary>
/// A single hook that runs an SDK handling step.
/// </summary>
public interface ISDKHandle
{
    void doHandle();
}
