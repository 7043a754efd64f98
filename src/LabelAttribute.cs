using UnityEngine;

/// <summary>
/// Exposes Name, which is never assigned here and so stays null.
/// </summary>
public class LabelAttribute : PropertyAttribute
{
    private string name;
    public string Name { get { return name; } }
}
