/*
 * Provides one eagerly created shared instance behind a private constructor; it holds no state and
 * has no other members.
 */
using UnityEngine;

public class AchievementWatchdog
{
#region Private Variables
#endregion
	
#region Initialization / Finalization
	private AchievementWatchdog()
	{
	}
#endregion
	
	private static readonly AchievementWatchdog _instance = new AchievementWatchdog();

	public static AchievementWatchdog instance {
		get {
			return _instance;
		}
	}
	
#region Properties
#endregion
	
#region Public Functions
#endregion
}
