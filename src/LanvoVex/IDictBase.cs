/*
 * Contract for a config row filled from LitJson JsonData, with a helper that splits a delimited
 * string into ints (';' by default).
 */
using System.Collections.Generic;
using LitJson;

namespace LanvoVex {
    public interface IDictBase {
        void init(JsonData data);
        List<int> parseIntList(string str, char split = ';');
    }
}
