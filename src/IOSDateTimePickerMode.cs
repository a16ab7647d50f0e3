/*
 * Picker modes with fixed codes 1 to 4; 0 names no mode.
 */
using UnityEngine;

public enum IOSDateTimePickerMode
{
	Time = 1,
	Date = 2,
	DateAndTime = 3,	
	CountdownTimer = 4
}
