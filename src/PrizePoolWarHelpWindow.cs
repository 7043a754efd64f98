/*
 * Shows a placeholder text first, then the prize pool war help text, which is cached in
 * DataPrizePoolWar.helpContent after the first lookup.
 */
using UnityEngine;
using QWData;
using QWLib;

public class PrizePoolWarHelpWindow : WindowBase
{
	private QWText _text;

	protected override void OnInitView()
	{
		base.OnInitView();
		_text = _window.FindChild<QWText>("TableList/Viewport/Content/Text");
	}

	protected override void AddEventListeners()
	{
		base.AddEventListeners();
	}
	protected override void onStart()
	{
		base.onStart();
		_text.text = QWLib.LanguageManager.getValueEx(10550043);
		if(Extension.IsNullOrEmpty(DataModule<DataPrizePoolWar>.Instance.helpContent))
		{
			// The callback stores the content so later openings take the else branch and skip the
			// lookup.
			LanguageManager.getValue(191203007,delegate(string content)
			{
				DataModule<DataPrizePoolWar>.Instance.helpContent = content;
				_text.text = content;
			});
		}
		else
		{
			_text.text = DataModule<DataPrizePoolWar>.Instance.helpContent;
		}
	}

}
