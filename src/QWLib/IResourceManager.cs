/*
 * Resource loading contract that can switch to asset bundles. It offers typed loads, loads of
 * several objects, cloning by path or from an object, and unloading by path.
 */
using System;
using UnityEngine;

namespace QWLib
{
	public interface IResourceManager
	{
		bool useAssetBundle { get;set; }
		
		T getResource<T>(string name) where T:UnityEngine.Object;
		
		UnityEngine.Object[] getResources(string name);
		
		GameObject getResourceClone(string path);
		
		GameObject getResourceClone(GameObject obj);
		
		void unloadResource(string path);
	}
}
