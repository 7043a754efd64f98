/*
 * Registers the inherited camera shake behaviour under the Utilities/Camera Shake component menu.
 */
using UnityEngine;
using System.Runtime.CompilerServices;

[AddComponentMenu("Utilities/Camera Shake")]
public class _CameraShake: ThinksquirrelSoftware.Utilities.CameraShake {
    [MethodImpl(MethodImplOptions.NoInlining)]
	public _CameraShake() {}
}
