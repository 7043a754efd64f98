/*
 * Writes a named event with an optional key (empty by default) and an optional EventData payload.
 */
namespace QWLib {
    public interface IEventWriter {
        void writeEvent(string name, string key = "", EventData data = null);
    }
}
