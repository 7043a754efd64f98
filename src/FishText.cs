/*
 * Holds one inspector-editable flag, useText, and no behaviour of its own.
 */
using UnityEngine;
using System.Runtime.CompilerServices;
using System.Runtime;

public class FishText : QWMonoBehaviour
{
	[SerializeField]
	public bool useText;
}
