/*
 * Shows the player's gun equipment as rows in a scroll view and refreshes it each time the window
 * is shown or an equip attempt returns result 0. ReqData shows a wait window and sends the
 * equipped-item request. When the list-received event fires, ShowGunEquipList fills the rows from
 * DataProps' gun list, pairs each with its DataGunEquip info, and hides the wait window.
 */
using DG.Tweening;
using QWData;
using QWLib;
using UnityEngine;
using UnityEngine.UI;

public class GunEquipWindow : WindowBase
{
    private Transform _tableTransform;
    private GameObject _prefab;

    #region 子类自己实现的函数


    protected override void OnInitView()
    {
        base.OnInitView();

        _tableTransform = UITools.findChild<Transform>(_window, "GunView/Viewport/Content");
        // This pooled prefab is the template for any rows needed beyond the container's existing
        // children.
        _prefab = PoolManager.Instance.getGameObject("UIItem/GunEquipItem", 20);
        Register(Event_UI.recvUserGunEquipList, ShowGunEquipList);
        Register(Event_UI.recvEquippingItem, OnEquippingItemResult);
    }

    private void ShowGunEquipList(int nEvent, object param)
    {
        var gunEquipInfoList = DataModule<DataProps>.Instance.GunList;
        // 复用 
        int childIndex = 0;
        for (int i = 0; i < gunEquipInfoList.Count; i++)
        {
            var gunItemInfo = gunEquipInfoList[i];
            // Entries with this item id get no row.
            if (gunItemInfo.itemId == 5999999)
            {
                continue;
            }

            if (gunItemInfo.IsNullOrDestroyed())
            {
                return;
            }

            GunEquipItem item;
            GameObject go;
            // Existing children are reused in order; a new row is instantiated only when there are
            // more shown entries than the container has children.
            if (childIndex < _tableTransform.transform.childCount)
            {
                go = _tableTransform.transform.GetChild(childIndex).gameObject;
            }
            else
            {
                go = Instantiate(_prefab, _tableTransform);
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                go.name = "GunEquipItem";
            }

            go.SetActive(true);

            item = go.GetComponent<GunEquipItem>();
            // Rows without the component get one added, so both reused and new rows can be
            // initialised.
            if (item == null)
            {
                item = go.AddComponent<GunEquipItem>();
            }

            GunItemEquipInfo gunItemEquipInfo = DataModule<DataGunEquip>.Instance.GetDataItem(gunItemInfo.itemId);
            item.Init(gunItemInfo, gunItemEquipInfo);

            childIndex++;
        }

        WaitWindow.Instance.hide();
    }


    private void OnEquippingItemResult(int nEvent, object param)
    {
        // Only result 0 reloads the list.
        if ((int)param == 0)
        {
            ReqData();
        }
    }

    protected override void onShow()
    {
        base.onShow();
        ReqData();
    }

    private void ReqData()
    {
        WaitWindow.Instance.show();
        ReqMsgBase.GetNewItem<ReqUserEquipedItem>().req();
    }

    #endregion
}
