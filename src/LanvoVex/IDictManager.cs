using System;
using System.Collections.Generic;
using LitJson;

namespace LanvoVex {
    /// <summary>
    /// T must be a class with a parameterless constructor that implements IDictBase, so the manager
    /// can create rows with new T().
    /// </summary>
    public interface IDictManager {
        /// <summary>
        /// 获取所有数据 (用于遍历列表)
        /// 用法：List<tDictFishConfig> list = getDictList<tDictFishConfig>();
        /// </summary>
        List<T> getDictList<T>() where T : class, IDictBase, new();

        //清空某种数据
        void realeaseDict<T>() where T : class, IDictBase, new();

        //用于tDictRecharge这样有多个key的文件。 参数比如:Dictionary<string, object> paramList = new Dictionary<string, object>{ {"type", RechargeTypeEnum.All} };  tDictRecharge config = DictManager.Instance.getConfig< tDictRecharge >(paramList);
        T getConfig<T>(System.Enum key, object param) where T : class, IDictBase, new();

        /// <summary>
        /// key accepts a value of any enum type, boxed as System.Enum. The getConfigs forms return
        /// every match as an array instead of one row.
        /// </summary>
        T[] getConfigs<T>(System.Enum key, object param) where T : class, IDictBase, new();

        T getConfig<T>(DictMultParams paramList) where T : class, IDictBase, new();

        /// <summary>
        /// 获取配置数据 根据id
        /// 用法：tDictMail config = DictManager.Instance.getConfigById<tDictMail>(123);
        /// </summary>
        T getConfigById<T>(System.Enum key, uint id) where T : class, IDictBase, new();

        T[] getConfigs<T>(DictMultParams paramList) where T : class, IDictBase, new();

        /// <summary>
        /// 获取配置数据列表 根据id
        /// </summary>
        T[] getConfigsById<T>(System.Enum key, uint id) where T : class, IDictBase, new();
    }

    /// <summary>
    /// 单个ID 单个对象 (以id_作为参数名 构造这个字典文件）
    /// </summary>
    public interface IDictListBase {
        /// <summary>
        /// Takes no key, so this shape is indexed by id alone. The bool result reports whether the
        /// list was built.
        /// </summary>
        bool initList();
        void Clear();
    }

    /// <summary>
    /// 单个ID 单个对象 (以key_作为参数名 构造这个字典文件）
    /// </summary>
    public interface IDictDictBase {
        /// <summary>
        /// The keyed shapes take the enum that names the key field.
        /// </summary>
        bool initList(System.Enum key);
        void Clear();
    }

    /// <summary>
    /// 单个ID 多个对象 (以key_作为参数名 构造这个字典文件）
    /// </summary>
    public interface IDictDictListBase {
        bool initList(System.Enum key);
        void Clear();
    }


}
