/// <summary>
/// Logic part of a pooled table item: UITableItemContainer gives it the row data, then shows it.
/// Subclasses draw the row in show.
/// </summary>
public class QWUILogic : QWMonoBehaviour
{
    protected object _data;

    public virtual void setData(object data)
    {
        _data = data;
    }

    public virtual void show()
    {
    }
}
