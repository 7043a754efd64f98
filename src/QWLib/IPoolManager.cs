/*
 * Object pool contract. Pooled GameObjects are fetched by name or by path, with a default capacity
 * of 20. They are recycled with an optional float t that defaults to 0, and a named pool is
 * released.
 */
using UnityEngine;

namespace QWLib
{
	public interface IPoolManager
	{
		GameObject getGameObject<T>(string name, uint capacity = 20) where T : MonoBehaviour;
		
		GameObject getGameObject(string path, uint capacity = 20);
		
		void recycle(GameObject obj, float t = 0.0f);
		
		void recycle(PoolItem item, float t = 0.0f);
		
		void releasePool(string name);
	}
}
