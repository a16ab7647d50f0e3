/*
 * Makes the tile sprite matching a skill-target tile type visible, first hiding some other sprites
 * depending on the type.
 */
using UnityEngine;

public class SkillTargetTileIcon : MonoBehaviour {
	#region Variables
	[SerializeField] private UISprite[] uiTiles = new UISprite[5];
	#endregion

	#region Callbacks
	private void Awake() { }
	private void OnEnable() { }
	private void OnDisable() { }
	private void Start() { }
	private void OnDestroy() { }
	#endregion

	#region Method
	public void UpdateTiles(SkillTargetTileType type) {
		switch (type) {
			case SkillTargetTileType.EmptyTile:
				for (int i = 0; i < uiTiles.Length; i++) {
					uiTiles[i].gameObject.SetActive(false);
				}
				break;
			case SkillTargetTileType.Caster:
			case SkillTargetTileType.Target:
				// Only slots 3 and 4 are hidden here, so slots 0 to 2 keep whatever state earlier
				// calls left them in.
				uiTiles[3].gameObject.SetActive(false);
				uiTiles[4].gameObject.SetActive(false);
				break;
			case SkillTargetTileType.AttackTile:
			case SkillTargetTileType.CastTile:
				uiTiles[2].gameObject.SetActive(false);
				uiTiles[1].gameObject.SetActive(false);
				break;
		}
		// The enum's numeric value is used as the array index, so it must be below 5; even after
		// EmptyTile hides every slot, this re-enables one.
		uiTiles[(byte)type].gameObject.SetActive(true);
	}
	#endregion
}
