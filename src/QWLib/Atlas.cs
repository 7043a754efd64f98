/*
 * Holds the objects loaded from one resource path and looks up sprites among them by name. load
 * fills the array, getSprite searches it, and Clear drops it.
 */
using System;
using UnityEngine;

namespace QWLib
{
	public class Atlas:IAtlas
	{
		private string _path;
		private UnityEngine.Object[] _dataList;


		public string path{ get { return _path; } }

		public Atlas ()
		{
		}

		public void Clear ()
		{
			_dataList = null;
		}

		public bool load (string path)
		{
			if (path.IsNullOrEmpty ()) {
				return false;
			}

			{
				_dataList = ManagerBase<ResourceManager, IResourceManager>.Instance.getResources(path);
				// unloadResource is called right after getResources; the fetched array stays in
				// _dataList.
				ManagerBase<ResourceManager, IResourceManager>.Instance.unloadResource(path);
				if (_dataList.IsNullOrDestroyed())
				{
					return false;
				}
				else
				{
					_path = path;
					return true;
				}
			}
		}


		public Sprite getSprite (string spriteName, string extendName = "png")
		{
			if (spriteName.IsNullOrEmpty ()) {
				return null;
			}
			// For example, "Icon" becomes "icon.png". Both passes compare names case-insensitively
			// and scan from the end, so the last matching entry wins.
			string name = string.Format ("{0}.{1}", spriteName, extendName).ToLower ();
			if (_dataList == null) return null;
			for (int i = _dataList.Length - 1; i >= 0; i--)
			{
				if (_dataList[i].name.ToLower().Equals(name))
				{
					return _dataList[i] as Sprite;
				}
			}

			if (_dataList.Length == 0) return null;

			// This second pass matches the bare name without an extension.
			for (int i = _dataList.Length - 1; i >= 0; i--)
			{
				if (_dataList[i].name.ToLower().Equals(spriteName.ToLower()))
				{
					return _dataList[i] as Sprite;
				}
			}
			return null;
		}


	}
}
