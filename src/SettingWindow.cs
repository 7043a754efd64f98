/*
 * Empty window type that settings panels find by component to close.
 */
using QWLib;
using QWData;
using UnityEngine;

public class SettingWindow : WindowBase
{
}
