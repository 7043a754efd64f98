/*
 * Toggle selection callback carrying a backpack item model.
 */
using QWData;

public delegate void OnToggleSelected(BackpackItemInfoModel propsInfo);
