/*
 * Standard seat gun that picks its resource from the user's skin. It falls back to the configured
 * gun resource, with a "_self" suffix for the local seat, in three cases: no skin, skin type None,
 * or a skin with no current gun. Otherwise it uses the skin gun's Gun_Res. setCurGunConfig stores
 * the config and derives net and bullet names for the seat.
 */
using LanvoVex;

#pragma warning disable 0618
#pragma warning disable 0219
#pragma warning disable 0108

public class SeatGunNormal : SeatGunBase
{
    protected override void onAwake()
    {
        isNormalGun = true;
        base.onAwake();
    }

    protected override string loadGunResName(string gunResPath)
    {
        string name = string.Empty;

        // In the fallback cases the name is just the suffix: "_self" for the local seat, empty
        // otherwise.
        name = isSelf ? "_self" : string.Empty;
        if (Extension.IsNullOrDestroyed(curUser.gunSKin) == false)
        {
            if (curUser.gunSkinType == SeatGunSkinType.None ||
                Extension.IsNullOrDestroyed(curUser.gunSKin.curGun) == true)
            {
                return name;
            }
            name = curUser.gunSKin.curGun.Gun_Res;
        }
        return name;
    }

    protected override string loadGunResPath(string gunResPath)
    {
        string path = string.Empty;

        if (Extension.IsNullOrDestroyed(curUser.gunSKin))
        {
            // With gunResPath "Gun_1" on the local seat this gives
            // "GameScene/Guns/Gun_1/Gun_1_self".
            return string.Format("GameScene/Guns/{0}/{0}{1}", gunResPath, !isSelf ? string.Empty : "_self");
        }
        if (curUser.gunSkinType == SeatGunSkinType.None)
        {
            return string.Format("GameScene/Guns/{0}/{0}{1}", gunResPath, !isSelf ? string.Empty : "_self");
        }
        if (Extension.IsNullOrDestroyed(curUser.gunSKin.curGun))
        {
            return string.Format("GameScene/Guns/{0}/{0}{1}", gunResPath, !isSelf ? string.Empty : "_self");
        }
        // Skin paths carry no "_self" suffix.
        path = string.Format("GameScene/Guns/{0}/{0}", curUser.gunSKin.curGun.Gun_Res);
        return path;
    }

    protected override void setCurGunConfig(tDictGun gunConfig)
    {
        _curGunConfig = gunConfig;
        if (gunConfig != null)
        {
            gunRes = gunConfig.Gun_Res;
            // Both names use Bullet_Res plus the seat value minus one, so seat value 2 gives
            // "<Bullet_Res>_1".
            netRes = string.Format("{0}_{1}", gunConfig.Bullet_Res, ((int)curUser.seat - 1));
            bulletRes = string.Format("{0}_{1}", gunConfig.Bullet_Res, ((int)curUser.seat - 1));
        }
    }
}
