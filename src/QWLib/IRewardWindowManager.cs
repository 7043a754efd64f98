/*
 * Shows the rewards for an id; isSubWin defaults to true.
 */
using UnityEngine;
using QWData;

namespace QWLib
{
	public interface IRewardWindowManager
	{
		void ShowRewards(uint id, bool isSubWin = true);
	}
}
