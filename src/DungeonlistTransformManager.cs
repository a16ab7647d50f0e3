/*
 * Maps a region ID, compared with RegionThemeType values, to a fixed scale; unlisted IDs get
 * Hard's 2.1 scale, and z is always 1.
 */
using UnityEngine;

public class DungeonlistTransformManager 
{
	public static Vector3 GetScaleAsRegionID(int regionID)
	{
		switch(regionID)
		{
			case (int)RegionThemeType.Easy  :		return new Vector3(1.5f, 1.5f, 1);
			case (int)RegionThemeType.Normal  :		return new Vector3(1.5f, 1.5f, 1);
			case (int)RegionThemeType.Hard  :		return new Vector3(2.1f, 2.1f, 1);
			case (int)RegionThemeType.Easy3  :		return new Vector3(1.394f, 1.568f, 1);
			
			default:		return new Vector3(2.1f, 2.1f, 1);
		}
	}
	
}
