/*
 * Result of an HTTP request; Unkown is 0, so an unset value reads as Unkown.
 */
namespace QWLib {
    public enum HttpResult {
        Unkown = 0,
        Succ = 1,
        Failed = 2,
        TimeOut = 3,
        Error = 4,
    }
}
