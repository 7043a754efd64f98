/*
 * Declares an empty hall data module; anything it offers is inherited from DataModule<DataHall>.
 */
using static QWLib.Utility;
using UnityEngine;

// 大厅相关
namespace QWData
{
    public class DataHall : DataModule<DataHall>
    {
    }
}
