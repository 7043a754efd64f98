using QWLib;

public interface IDictCommenManager
{

    /// <summary>
    /// 获取对应字典的内容
    /// </summary>
    /// <param name="typeId"></param>
    /// <param name="func"></param>
    void getDictCommen(uint typeId, OnRecDictCommenFunc func);
}
