/*
 * Declares GunEquipManager as an empty MonoManagerBase subclass implementing IGunEquipManager.
 */
using QWData;
using QWLib;
using UnityEngine;

namespace QWLib
{
    public class GunEquipManager : MonoManagerBase<GunEquipManager, IGunEquipManager>, IGunEquipManager
    {
    }
}
