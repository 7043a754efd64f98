using UnityEngine;

/// <summary>
/// Exposes Name, the label text given to the constructor.
/// </summary>
public class LabelAttribute : PropertyAttribute
{
    private string name;
    public LabelAttribute(string name)
    {
        this.name = name;
    }
    public string Name { get { return name; } }
}
