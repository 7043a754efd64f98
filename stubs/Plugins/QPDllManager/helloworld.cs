// Stand-in for the QPDllManager native plugin: helloworld.CTest() pings the native library,
// which this machine lacks; the ping has nothing to reach, so it returns at once.
namespace QPDllManager
{
    public static class helloworld
    {
        public static void CTest()
        {
        }
    }
}
