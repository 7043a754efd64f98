/// <summary>
/// Hub for a game scene that holds the current scene id. It hands out each sub-manager: bullets,
/// fish, nets, skills, and the coin, diamond, score, bomb, energy, level-up, wave, item, torpedo,
/// frozen and god-of-wealth effects. initScene takes the scene id to set up.
/// </summary>
public interface IGameSceneMgr
{
    uint curSceneId { get; }

    IGameBulletMgr BulletMgr { get; }

    IGameFishMgr FishMgr { get; }

    IGameNetMgr NetMgr { get; }

    IGameCoinEffectMgr CoinEffectMgr { get; }

    IGameDiamondEffectMgr DiamondEffectMgr { get; }

    IBombBurstMgr BombBurstMgr { get; }

    IScoreEffectMgr ScoreEffectMgr { get; }

    IDiedEffectMgr DiedEffectMgr { get; }

    IEnergyEffectMgr EnergyEffectMgr { get; }

    ICoinColumnMgr CoinColumnMgr { get; }

    ILevelUpEffectMgr LevelUpEffectMgr { get; }

    ITypeBombEffectMgr TypeBombEffectMgr { get; }

    IWaveEffectMgr WaveEffectMgr { get; }

    IGetItemEffectMgr GetItemEffectMgr { get; }

    ITorpedoBombEfftMgr TorpedoBombEfftMgr { get; }

	IFrozenEffectMgr GameFrozenEffectMgr { get; }

    ISkillManager SkillMgr { get; }

    IGodOfWealthEffectMgr GodOfWealthEffectMgr { get; }
    void initScene(uint id);
}
