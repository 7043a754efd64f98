/*
 * Seat gun kinds, where Normal is 0 and Energy carries the fixed value 69.
 */
using Beebyte.Obfuscator;

[SkipRename]
public enum SeatGunType
{
    Normal = 0,
    Energy = 69
}
