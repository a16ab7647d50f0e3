using UnityEngine;

// 현재 길드의 생존 상태값.
public enum GuildStateType
{
	/// <summary>
	/// Negative values mark states without a running guild; 0 is the normal state.
	/// </summary>
	None = -2,				// 유저가 길드가 없는 상태.
	Colosed	= -1,			// 중 시점 길드의 문을 닫았 상태.
	OnState	= 0,			// 정상적인 상태.
	Dismiss = 1,			// 길드가 해산된 상태.
}
