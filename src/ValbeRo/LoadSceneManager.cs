/*
 * Maps scene ids to scene names and loads scenes asynchronously through Unity's SceneManager.
 * changeScene adjusts the requested id for skin mode and the configured hall version, and rejects
 * ids with no table entry or ids that are already current. It then records the target in
 * _loadScene and passes its name to onLoadScene, which chooses a loading coroutine. Each coroutine
 * waits for the load, moves _loadScene into _curScene and fires FinishCallBack once. Init must run
 * before changeScene, because the table is only built there.
 */
using System.Collections;
using UnityEngine;
using QWLib;

namespace ValbeRo
{
    /// <summary>
    /// Holds the scene id to path table and tracks the scene being loaded and the current one; Init
    /// fills the table with each scene id's own name.
    /// </summary>
    public class LoadSceneManager : MonoManagerBase<LoadSceneManager, ISceneManager>, ISceneManager
    {
        /// <summary>
        /// Called once when a load finishes and then cleared, so it must be assigned again for each
        /// scene change.
        /// </summary>
        public LoadSceneFinish FinishCallBack { get; set; }
        public SCENE curScene { get { return _curScene; } }
        
        /// <summary>
        /// Filled only by Init, which gives SCENE.NONE no entry, so changeScene(SCENE.NONE) returns
        /// false.
        /// </summary>
        private System.Collections.Generic.Dictionary<SCENE, string> _scenetList;
        private SCENE _loadScene;
        private SCENE _curScene;

        public override void Init()
        {
            base.Init();
            // Each scene is built under its id's name, e.g. SCENE.HALL_1 loads "HALL_1".
            _scenetList = new System.Collections.Generic.Dictionary<SCENE, string>();
            foreach (SCENE scene in System.Enum.GetValues(typeof(SCENE)))
                if (scene != SCENE.NONE) _scenetList[scene] = scene.ToString();
            // The room's scene is "Game", the name SettingManager looks for.
            _scenetList[SCENE.GAME] = "Game";
        }
        
        /// <summary>
        /// Returns true when a load was started, and false when the resolved scene has no table
        /// entry or is already current.
        /// </summary>
        public bool changeScene(SCENE next)
        {
            UnityEngine.Debug.Log( string.Format( "changeScene scene = {0}", next ) );

            // In skin mode, HALL, GAME and UPDATE become their _SKIN variants, so the hall version
            // check below no longer matches HALL.
            if( SingletonMonoBehaviorNoDestroy<MainController, IMainController>.Instance.isUseSkin )
            {
                if( next == SCENE.HALL )
                    next = SCENE.HALL_SKIN;
                else if( next == SCENE.GAME )
                    next = SCENE.GAME_SKIN;
                else if( next == SCENE.UPDATE )
                    next = SCENE.UPDATE_SKIN;
            }

            // For example, without skin mode and with config "HallVersion" set to "Hall_1", HALL
            // becomes HALL_1 and loads "HALL_1".
            if( next == SCENE.HALL
                && ManagerBase<ConfigManager, IConfigManager>.Instance.getString( "HallVersion", string.Empty ) == "Hall_1" )
                next = SCENE.HALL_1;

            if( !_scenetList.ContainsKey( next ) )
                return false;

            // _curScene changes only when a load completes, so this compares against the last
            // finished scene, not one still loading.
            if( _curScene == next )
                return false;

            _loadScene = next;

            string path = _scenetList[next];
            
            onLoadScene( path );
            return true;
        }

        /// <summary>
        /// Skin mode always loads by name, while other modes try an asset bundle first.
        /// </summary>
        void onLoadScene(string value)
        {
            if( SingletonMonoBehaviorNoDestroy<MainController, IMainController>.Instance.isUseSkin )
            {
                StartCoroutine( loadProc( value ) );
                return;
            }

            if( ManagerBase<ResourceManager, IResourceManager>.Instance.useAssetBundle )
            {
                // Bundles are looked up by the lowercased scene name, so "HALL_1" becomes
                // "hall_1", and if no bundle is found the scene loads by name instead.
                string path = value.ToLower();
                var item = MonoManagerBase<AssetBundleLoaderManager, IAssetBundleLoaderManager>.Instance.getResource( path );
                if( !Extension.IsNullOrDestroyed( item ) )
                {
                    StartCoroutine( assetBundleLoadProc( item ) );
                }
                else
                {
                    StartCoroutine( loadProc( value ) );
                }
            }
            else
            {
                StartCoroutine( loadProc( value ) );
            }
        }
        
        /// <summary>
        /// Loads the first scene path stored in the bundle and, once that load is done, lowers the
        /// bundle item's reference count.
        /// </summary>
        IEnumerator assetBundleLoadProc(AssetBundleItem item)
        {
            if( Extension.IsNullOrDestroyed( item ) )
                yield break;

            var sceneNames = item.assetBundle.GetAllScenePaths();
            var ao = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync( sceneNames[0] );
            while( ao != null && !ao.isDone )
            {
                yield return ao;
            }

            ao.allowSceneActivation = true;
            UnityEngine.Debug.Log( "Loading complete" );

            _curScene = _loadScene;
            _loadScene = SCENE.NONE;
            item.SubRefCount();
            if( !Extension.IsNullOrDestroyed( FinishCallBack ) )
                FinishCallBack();
            FinishCallBack = null;
        }
        
        IEnumerator loadProc(string value)
        {
            var ao = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync( value );
            while( ao != null && !ao.isDone )
            {
                yield return ao;
            }

            ao.allowSceneActivation = true;
            UnityEngine.Debug.Log( "Loading complete" );

            _curScene = _loadScene;
            _loadScene = SCENE.NONE;
            
            if( !Extension.IsNullOrDestroyed( FinishCallBack ) )
                FinishCallBack();
            FinishCallBack = null;
        }
        
    }
}
