/*
 * Empty controller; all of its behaviour comes from ControllerBase.
 */
using QWLib;
using UnityEngine;

public class IdleController : ControllerBase<IdleController>
{
}
