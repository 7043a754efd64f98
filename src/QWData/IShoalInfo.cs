/*
 * Contract for a fish shoal: its tDictSceneShoal config, its duration, its formations, and Clear.
 */
using LitJson;
using LanvoVex;

namespace QWData {
    public interface IShoalInfo {
        tDictSceneShoal config { get; set; }
        float duration { get; set; }
        FormationInfo[] getFormationList();
        void Clear();
    }
}
