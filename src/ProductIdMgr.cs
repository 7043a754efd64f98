/*
 * Builds a table from recharge ids to store product ids, read from a JSON text resource whose name
 * depends on the client's source value. read() clears the table and reloads it, while the
 * getProductId overloads only look values up, so lookups made before read() return empty strings.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using QWLib;
using QWData;

public class ProductIdMgr : Singleton<ProductIdMgr>
{
    private Dictionary<string, string> _dict = new Dictionary<string, string>();
    private string _productPath = "Json";

    protected override void Init()
    {
        base.Init();
    }

    public static void read()
    {
        // Clearing first means that a reload which finds no resource leaves the table empty rather
        // than stale.
        Instance._dict.Clear();

        Instance.readAndroid();
    }

    private bool readAndroid()
    {
        bool bret = false;
        // With a source of 3 this gives product_3, which is then placed under the Json folder.
        string path = string.Format("product_{0}", Singleton<ClientInfo>.Instance.source);

        string productPath = PathTool.Combine(_productPath, path);
        try
        {
            var ta = QWLib.ManagerBase<QWLib.ResourceManager, QWLib.IResourceManager>.Instance.getResource<TextAsset>(productPath);
            if (ta == null)
            {
                return false;
            }
            JsonData jd = ta.text.ToJsonData();
            if (!jd.IsNullOrDestroyed())
            {
                for (int i = 0; i < jd.Count; i++)
                {
                    // Formatting each field as text turns numeric and string ids alike into string
                    // keys. If an id repeats, the last entry wins.
                    string rechargeId = string.Format("{0}", jd[i]["VipRecharge_ID"]);
                    string productId = string.Format("{0}", jd[i]["item"]);
                    _dict[rechargeId] = productId;
                }
            }
            bret = true;
        }
        catch (System.Exception e)
        {
            // On any exception the message is logged and false is returned. Entries added before
            // the failure stay in the table.
            Debug.LogError(e.Message);
            bret = false;
        }
        return bret;
    }

    /// <summary>
    /// 获取产品Id
    /// </summary>
    /// <param name="rechargeId"></param>
    /// <returns></returns>
    public static string getProductId(string rechargeId)
    {
        string result = string.Empty;
        if (Instance._dict.ContainsKey(rechargeId))
        {
            result = Instance._dict[rechargeId];
        }
        return result;
    }

    public static string getProductId(int rechargeId)
    {
        // The int becomes its decimal text, so it matches the keys built from the JSON.
        return getProductId(rechargeId.ToString());
    }

    public static string getProductId(VipRechargeItem item)
    {
        string result = string.Empty;
        result = getProductId(item.rechargeId);
        return result;
    }
}
