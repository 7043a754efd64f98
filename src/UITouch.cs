/*
 * Declares a predicate callback taking a Vector3 point and returning bool.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public delegate bool touchFunc(Vector3 piont);
