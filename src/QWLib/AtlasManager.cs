/*
 * Loads atlases by path and, on request, caches them in a dictionary keyed by path. A cached atlas
 * is returned whatever the cache flag says, and Clear empties each cached atlas and the
 * dictionary.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

namespace QWLib
{
	public class AtlasManager:ManagerBase<AtlasManager, IAtlasManager>, IAtlasManager
	{
		private Dictionary<string, 	Atlas> _atlasDict = new Dictionary<string, Atlas>();

		public override void Clear ()
		{
			foreach (var variable in _atlasDict)
			{
				variable.Value.Clear();
			}
			_atlasDict.Clear();
			base.Clear();
		}

		public IAtlas LoadAtlas (string atlasPath, bool cache = false)
		{
			Atlas atlas;
			if (atlasPath.IsNullOrEmpty ()) {
				return null;
			}

			atlas = getCache (atlasPath);
			if (atlas != null) {
				return atlas;
			}

			atlas = new Atlas ();
			if (atlas.load (atlasPath)) {
				// An uncached atlas is not stored, so every call for its path loads it again.
				if (!cache) {
					return atlas;
				}
				_atlasDict [atlasPath] = atlas;
				return atlas;
			}
			// A failed load discards the partial atlas and returns null.
			atlas.Clear ();
			return null;
		}

		private Atlas getCache (string path)
		{
			if (_atlasDict.ContainsKey (path)) {
				return _atlasDict [path];
			}
			return null;
		}
	}
}
