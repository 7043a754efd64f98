/*
 * Declares three network state values (connect, disconnect and failed connect), nested inside an
 * otherwise empty Events class.
 */
using UnityEngine;
using System.Runtime.CompilerServices;

public class Events
{
    public enum EventsNetState
    {
        Connect,
        Disconnect,
        ConnectFailed,
    }
}
