using UnityEngine;

public interface ICharacterAsset : IBasicDataContainer, IDataContainer
{
    /// <summary>
    /// Tile the character stands on; ResetPositionOnTile places it there.
    /// </summary>
    GameMapTile tile { get; set; }
	ResourceTemplate template { get; }

    Color color { get; set; }

    /// <summary>
    /// Tints the model, e.g. grey for characters that cannot act now; white restores it.
    /// </summary>
    void ChangeTintColor(Color tintColor);

    CharacterHUDGUI hud { get; set; }
    EmoticonIcon emoticonGUI { get; set; }


	/// <summary>
	/// Facing as an angle and as a direction type.
	/// </summary>
	float angle {get;} 
	DirectionType direction {get;} 
	
	void ResetPositionOnTile(); 
	void ResetRotationOnTile(DirectionType directionType);
	void LookAt(GameMapTile target);
	
	/// <summary>
	/// Turns to face another character.
	/// </summary>
	void FaceWith(Character target);
	
	// HUD
	void CreateHud();
	
	// 붙이기
	void AttachCharacter(Character other, bool isAttatch);
	
	// Head에 붙이기.
	void AttatchToHead(Transform target, float offsetY, float offsetZ, bool isMove = false);

    //텍스쳐 애니메이션
	void StartTextureSwapAnimation(DamageType damageType = default(DamageType));
	/// <summary>
	/// Ends the swap animation started with StartTextureSwapAnimation.
	/// </summary>
	void StopTextureSwapAnimation();
	
	
	// VFX - 그림자처럼 부착되어 움직이다가, 오브젝트가 파괴될때 같이 파괴되는 컨트롤 컴포넌트.
	AttachedVFX GetRegisteredVFX(string name);
	/// <summary>
	/// Attached effects are found by name in GetRegisteredVFX and UnregisterVFX.
	/// </summary>
	void RegisterVFX(AttachedVFX attachedVFX);							// 추가.
	void UnregisterVFX(string name);									// 제거
	void UnregisterAllVFXs();											// 모두 제거
	
	/// <summary>
	/// Call while the character moves so attached effects follow it.
	/// </summary>
	void UpdateAllVFXs();					// 모든 이펙트의 위치 갱신..
	void ShowAllVFXs(bool isShow);			// 모든 이펙트의 On/Off
	
}
