/*
 * Starts the asset bundle update check and exposes the manifest name, the parsed update file list
 * and a settable bundle version.
 */
using UnityEngine;
using ValbeRo;

namespace QWLib
{
    public interface IAssetBundleUpdateManager
    {
        string ManifestName { get; }

        void StartCheckUpdateAB();

        AbUpdateFilesParse GetAbUpdateFileParse();

        uint AbVersion { get; set; }
    }
}
