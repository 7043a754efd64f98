/// <summary>
/// Backpack events: item list, count changes, buy and sell replies and the selected cell.
/// </summary>
public enum Event_Backpack
{
    OnRecvBackpackItemInfoList,
    OnBackpackItemNumChangeNotify,
    OnRecvBuyBackpackItemResponse,
    OnRecvSellBackpackItemResponse,
    OnSelBackpackItemCellChange,
}
