/*
 * Holds daily package data: a toggle item describing one recharge period's tab and selection, plus
 * an empty data module.
 */
using UnityEngine;
using UnityEngine.UI;
using QWLib;
using LanvoVex;

namespace QWData
{
    public class DailyPackageToggleItem
    {
        public int rechargeId; //充值期数
        public string toggleName;
        public uint tipsType; //推送类型
        public bool isSelected; //是否选中
        public ToggleGroup toggleGroup;
    }

    public class DataDailyPackage : DataModule<DataDailyPackage>  
    {
        public DataDailyPackage():base()
        {}
    }
}
