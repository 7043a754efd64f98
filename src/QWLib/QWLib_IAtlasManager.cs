/*
 * Loads a sprite atlas by path, optionally cached, and gets sprites from it by name, with png as
 * the default extension.
 */
using UnityEngine;

namespace QWLib
{
    public interface IAtlas
    {
        void Clear();
        Sprite getSprite(string spriteName, string extendName = "png");
    }

    public interface IAtlasManager
    {
        IAtlas LoadAtlas(string atlasPath, bool cache = false);
    }
}
