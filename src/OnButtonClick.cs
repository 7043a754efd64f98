/// <summary>
/// Click callback that receives an untyped parameter object.
/// </summary>
public delegate void OnButtonClick(object param);
