/*
 * Dialog results numbered in order, from YES at 0 through DECLINED at 4.
 */
using UnityEngine;

public enum IOSDialogResult
{
	YES = 0,
	NO,
	RATED,
	REMIND,
	DECLINED,
}
