/*
 * Pairs a Transform with a message string in one object.
 */
using UnityEngine;

namespace QWData
{
    internal class NotifySkillItemClickData
    {
        public Transform pos;
        public string msg;
    }
}
