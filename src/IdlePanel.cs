/*
 * Panel with an empty Awake, adding nothing of its own to QWMonoBehaviour.
 */
using UnityEngine;

public class IdlePanel : QWMonoBehaviour
{
    void Awake()
    {
    }
}
