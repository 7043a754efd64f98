/*
 * Reads and sets the current JoyStickType input mode.
 */
using UnityEngine;


namespace QWLib
{
    public interface ISettingManager
    {
		JoyStickType GetCurInputType {get;}
		
		void SetInputType (JoyStickType type);
    }
}
