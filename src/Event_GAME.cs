/// <summary>
/// Event keys for in-game happenings such as seat, gun, shooting, level, lock-skill, pause and
/// scene changes. Members up to CreateFishFinish have explicit values 0 to 20. Later members
/// continue implicitly, so SceneWillChange is 21 and PirateBoatCome is 24.
/// </summary>
public enum Event_GAME
{
    sceneChange = 0,
    userChgBalance = 1,
    userJoin = 2,
    userLeave = 3,
    userChgGun = 4,
    userShoot = 5,
    autoFire = 6,
    autoFireAvailable = 7,
    userChgSeat = 8,
    userChgSeatNext = 9,
    userLevelUp = 10,
    userLevelSync = 11,
    userRankSync = 12,
    UserTouchInput = 13,
    SelfLockSkillStart = 14,
    SelfLockSkillEnd = 15,
    LockSkillStart = 16,
    LockSkillEnd = 17,
    ScenePause = 18,
    SceneResume = 19,
    CreateFishFinish = 20,
    SceneWillChange,
    /// <summary>
    ///场景切换前的准备工作完成，可以切换场景
    /// </summary>
    SceneEndChange,
    FishDiamondEffectNotify,
    PirateBoatCome,
}
