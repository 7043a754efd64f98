/*
 * Pairs a uin with a fish instance id.
 */
using QWData;

public class LockFishData
{
    public uint uin;
    public uint fishInsId;
}
