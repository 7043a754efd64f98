/*
 * Declares the scene ids and the scene switching contract. changeScene returns a bool, curScene
 * reports the current scene, and FinishCallBack is the settable load-finished callback.
 */
using UnityEngine;
namespace QWLib
{
	public enum SCENE
	{
		NONE=-1,//代表没有上一个场景
		
		START = 0,//登录start界面（美女龙虾界面的scene）
		
		
		/// <summary>
		/// Values after START count up from 1 in declaration order.
		/// </summary>
		LOGO,
		
		UPDATE,
		
		AUTOLOGIN,
		
		LOGIN,

        LOGIN_WECHAT,

		LOGIN_SDKANDGUEST,	

  		LOGIN_YUENAN,
		
		HALL,
		
		HALL_1,
		
		GAME,
		
		IDLE,	//闲置界面，
		
		LOADING,	//加载界面
		
		UPDATE_SKIN,	//更新皮肤界面
		
        HALL_SKIN,   //大厅,皮肤下载界面

        GAME_SKIN  //游戏内，皮肤下载界面
	}
	
	/// <summary>
	/// Callback with no arguments, stored through FinishCallBack.
	/// </summary>
	public delegate void LoadSceneFinish();
	
	public interface ISceneManager
	{
		SCENE curScene { get;}
		
		bool changeScene(SCENE scene);
		
		LoadSceneFinish FinishCallBack { get;set;}

	}
}
