/*
 * Contract for table cells: the container calls init(data), then show, and calls Clear on release.
 */
using QWLib;
public abstract class UITableItemBase : QWMonoBehaviour 
{
    public abstract void show();
    public abstract void init(object data);
    public abstract void Clear();
}
