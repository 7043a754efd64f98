// The pooled object handed to PoolManager callbacks: any engine object, usually a GameObject
// (UITableItemContainer casts it with "as GameObject").
global using QWComponent = UnityEngine.Object;
