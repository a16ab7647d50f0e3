/*
 * Three values numbered downward in declaration order: Unknown 2, Male 1, Female 0.
 */
using UnityEngine;

public enum GoogleGenger
{
    Unknown = 2,
    Male = 1,
    Female = 0
}
