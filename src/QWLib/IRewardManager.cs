/*
 * Reward contract. Rewards are fetched by id through callbacks, delivered through onRecvReward,
 * and read directly with GetReward.
 */
using UnityEngine;
using System.Collections.Generic;

namespace QWLib
{
	public delegate void RewardFunc(RewardData data);

	public delegate void RewardListFunc(List<RewardData> list);
	
	public interface IRewardManager
	{
		void getReward(uint id, RewardFunc func);
		
		/// <summary>
		/// The list lookup takes a string id, unlike the uint id of getReward.
		/// </summary>
		void getRewardList(string id, RewardListFunc func);
		
		/// <summary>
		/// Delivers the reward list for one uint id.
		/// </summary>
		void onRecvReward(uint id, List<RewardData> list);

        /// <summary>
        /// //isCaculateAntiAddiction  是否计算防沉迷
        /// </summary>
		RewardData GetReward(uint id, bool isCaculateAntiAddiction =false);
	}
}
