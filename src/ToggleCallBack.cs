/*
 * Declares a void callback type that receives a Unity UI Toggle.
 */
using UnityEngine;
using UnityEngine.UI;

public delegate void onChangedOnFunc(Toggle toggle);
