/*
 * Two request kinds, with Portrait at 0 and Prefab at 1.
 */
using UnityEngine;

public enum InvenRequestType
{
    Portrait,
    Prefab,
}
