/*
 * Holds a skill movement's type, endpoints and distance in tiles.
 */
using UnityEngine;

public class SkillMoveData
{
	public SkillMoveType type;
	public Vector3 startPos;
	public Vector3 destPos;
	public float tileDistance;
}
