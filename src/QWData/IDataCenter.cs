/*
 * Registry for data modules: get or add one by type, and each type needs a parameterless
 * constructor.
 */
using LitJson;

namespace QWData {
    public interface IDataCenter {
		T GetModule<T>() where T : class,IDataModule, new();
        T AddModule<T>() where T : class, IDataModule, new();
    }
}
