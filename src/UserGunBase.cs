/*
 * Links a gun to its UserSeat, set in the inspector, and a runtime-only uin.
 */
using System;
using QWData;
using LanvoVex;
using UnityEngine;

public class UserGunBase : QWMonoBehaviour
{
    [SerializeField]
    public UserSeat seat;
    [NonSerialized]
    public uint uin;
}
