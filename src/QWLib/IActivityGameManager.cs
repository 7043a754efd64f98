/*
 * Contract with a single ActivityGame entry point for the activity game feature.
 */
using LitJson;
using UnityEngine;

namespace QWLib
{
    public interface IActivityGameManager
    {
        void ActivityGame();
    }
}
