/*
 * Binds one skill to a SkillButton and keeps the button in step with the skill's backpack item.
 * Init hooks the button's click to ReqExecSkill and its end callback to EndSkill, then calls
 * ShowBtn to fill in the icon, count, description and price from GetData. Subclasses supply
 * GetData, StartSkill and EndSkill. The base GetData returns null, so a skill that does not
 * override it shows its button in the unavailable state.
 */
using QWData;
using QWLib;

public class SkillBase
{
	/// <summary>
	/// Key under which SkillManager.AddSkill stores this skill, and the value sent by ExecSkill.
	/// AddSkill reads it right after construction and Init, so a subclass must set it by then.
	/// </summary>
	public PropsType type;

	protected SkillButton _skillBtn;

	private bool _isWaitExec;

	//
	// Property
	//

	public bool isWaitExec
	{
		set
		{
			_isWaitExec = value;
			// While waiting, the button is made unavailable; clearing the flag makes it available
			// again.
			if(!Extension.IsNullOrDestroyed(_skillBtn))
			{
				_skillBtn.SetAvailable(!value);
			}
		}
		get
		{
			return _isWaitExec;
		}
	}

	/// <summary>
	/// 初始化
	/// </summary>
	public bool Init(SkillButton button)
	{
		if(Extension.IsNullOrDestroyed(button))
		{
			return false;
		}
		this._skillBtn = button;
		// Returns false without wiring anything if the button is missing. Otherwise it returns
		// ShowBtn's result, which is false when there is no item data.
		this._skillBtn.OnclickFunc = this.ReqExecSkill;
		this._skillBtn.OnEnd = this.EndSkill;
		return this.ShowBtn();
	}

	/// <summary>
	/// 获取数据
	/// </summary>
	public virtual BackpackItemInfoModel GetData()
	{
		return null;
	}

	/// <summary>
	/// 开始技能
	/// </summary>
	public virtual void StartSkill()
	{
	}

	/// <summary>
	/// 结束技能
	/// </summary>
	public virtual void EndSkill()
	{
	}

	/// <summary>
	/// 显示各种btn
	/// </summary>
	public bool ShowBtn()
	{
		if(Extension.IsNullOrDestroyed(this._skillBtn))
		{
			return false;
		}
		BackpackItemInfoModel skillData = GetData();
		if(Extension.IsNullOrDestroyed(skillData))
		{
			this._skillBtn.InitButton(false);
			return false;
		}
		this._skillBtn.InitButton(true);
		this._skillBtn.SetIcon("Atlas/GameScene/Game2", skillData.itemIcon);
		this._skillBtn.SetSkillNumer(skillData.itemNum);
		// When the detail model is not loaded yet, it is fetched and InitDetailData runs in the
		// callback. ShowBtn then returns true before the description and price are set.
		if(Extension.IsNullOrDestroyed(skillData.itemInfoDetailModel))
		{
			skillData.GetBackpackItemInfoDetailModel((BackpackItemInfoDetailModel o)=>
            {
                InitDetailData(skillData);
            });
		}
		else
		{
			InitDetailData(skillData);
		}
		return true;
	}

	/// <summary>
	/// 初始化数据
	/// </summary>
	private void InitDetailData(BackpackItemInfoModel data)
	{
		this._skillBtn.SetDesc(data.itemInfoDetailModel.desc);
		Currency currency = new Currency(data.itemInfoDetailModel.buyCurrencyType);
		this._skillBtn.SetPrice("Atlas/Shop/Shop", currency.resImage, data.itemInfoDetailModel.buyPrice);
	}

	/// <summary>
	/// 请求释放技能
	/// </summary>
	protected void ReqExecSkill()
	{
		if(Extension.IsNullOrDestroyed(this._skillBtn))
		{
			return;
		}
		// If the player cannot shoot, it tries switching to the previous gun. If that fails, it
		// turns off auto-fire, requests dole info and does not use the skill. If the switch
		// succeeds, auto-fire is still turned off and the request goes ahead.
		if(!DataModule<DataGame>.Instance.room.getSelf().canShoot())
		{
			bool isChangeSucess = ChangeGunMgr.changePreGun();
			if(!isChangeSucess)
			{
				QWLib.ControllerBase<GameController>.Instance.inputMgr.curInput.setAutoFire(false);
				ManagerBase<DoleManager, IDoleManager>.Instance.RequestDoleInfo();
				return;
			}
			QWLib.ControllerBase<GameController>.Instance.inputMgr.curInput.setAutoFire(false);
		}
		if(Extension.IsNullOrDestroyed(GameSceneMgr.Instance))
		{
			return;
		}
		if(Extension.IsNullOrDestroyed(GameSceneMgr.Instance.SkillMgr))
		{
			return;
		}
		GameSceneMgr.Instance.SkillMgr.ExecSkill(type);
	}

	/// <summary>
	/// 设置技能时间
	/// </summary>
	public void SetCDTime(uint time)
	{
		if(!Extension.IsNullOrDestroyed(this._skillBtn))
		{
			// A cooldown of 0 stops any running cooldown. For example, 5 starts a 5-second CD as
			// 5f.
			if (time > 0)
			{
				this._skillBtn.InitCD((float)time);
			}
			else
			{
				this._skillBtn.StopCD();
			}
		}
	}
}
