/*
 * Key-value settings read from JSON and written back, with typed getters; getFloat and getValue
 * require a default, while the others default to empty, 0 or false.
 */
namespace QWLib
{
    public interface IConfigManager
    {
        bool ReadJsonConfig();

        void WriteConfig();

        void clearValue(string key);

        string getString(string key, string defaultValue = "");
        int getInt(string key, int defaultValue = 0);
        bool getBool(string key, bool defaultValue = false);
        float getFloat(string key, float defaultValue);
        object getValue(string key, object defaultValue);
        void setValue(string key, object value);
    }
}
