/*
 * Declares an empty internal class that has only a parameterless constructor.
 */
namespace Assets.Scripts.C_.Common.Manager.LoginManager
{
    internal class ReqAuth3
    {
        public ReqAuth3()
        {
        }
    }
}
