/*
 * An IEventWriter whose writeEvent receives each event and does nothing with it.
 */
using UnityEngine;
using QWLib;


public class IOSLogWriter : IEventWriter
{
    public void writeEvent(string eventName, string key, EventData data)
    {
    }
}
