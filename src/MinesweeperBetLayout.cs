/*
 * Finds four child bet items named btnGold1 to btnGold4 during view setup, then at start gives
 * each the matching entry of DataMinesweeper.RedEnvelopeAmount as its amount.
 */
using System.Collections.Generic;
using QWData;
using QWLib;
using UnityEngine;
public class MinesweeperBetLayout : QWMonoBehaviour
{
	private List<MinesweeperBetItem> _betButtonList = new List<MinesweeperBetItem>();

	protected override void OnInitView()
	{
		base.OnInitView();
		for (int i = 0; i < 4; i++)
		{
			MinesweeperBetItem item = base._transform.FindChild<MinesweeperBetItem>("btnGold" + (i + 1), false);
			this._betButtonList.Add(item);
		}
	}

	protected override void AddEventListeners()
	{
		base.AddEventListeners();
	}

	protected override void onStart()
	{
		base.onStart();
		for (int i = 0; i < 4; i++)
		{
			// Reads indexes 0 to 3, so RedEnvelopeAmount needs at least four entries.
			this._betButtonList[i].SetMagnification(DataModule<DataMinesweeper>.Instance.RedEnvelopeAmount[i]);
		}
	}
}
