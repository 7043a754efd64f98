/*
 * Gun skin ids; None is zero and the named skins take values 70 to 72.
 */
using Beebyte.Obfuscator;

[SkipRename]
public enum SeatGunSkinType
{
    None = 0,
    MetalStormGun = 70,
    FireWhirlsGun = 71,
    MonthCardGun = 72,
}
