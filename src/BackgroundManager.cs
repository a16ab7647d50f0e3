/*
 * Moves and zooms a background layer and tints a foreground material. Drag input shifts the layer
 * at once through the two-float UpdateLocalPosition. The transform overload instead starts the
 * IEMoveState coroutine, which glides the layer frame by frame. Both paths write the shared
 * localpos and moveSpeed fields and hold the local position within ±50 on x and y. Start must find
 * a tk2dCamera under GameStage.instance before CameraZoomUpdate can work, and ForeGroundInit must
 * run before SetForeGroundChangeColor can tint anything.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class BackgroundManager : MonoBehaviour
{
	//CameraMove
	private float targetDis;
	private tk2dCamera backgroundCam;
	/// <summary>
	/// Set by ForeGroundInit from the renderer's material property, which Unity returns as a
	/// per-renderer instance, so tinting leaves the shared asset unchanged.
	/// </summary>
	Material foreGoundMat;
	Vector3 localpos = Vector3.one;
	Vector3 localMovtoDir = Vector3.one;
	float moveSpeed = 0.075f;

	public void ForeGroundInit(GameObject forgroundGo)
	{
		foreGoundMat = forgroundGo.GetComponent<MeshRenderer>().material;
	
	}
	public void SetForeGroundChangeColor(Color color)
	{
		if(foreGoundMat != null)
		{
			foreGoundMat.SetColor("_TintColor", color);
		}
		// The object is activated even when no foreground material has been set.
		this.gameObject.SetActive(true);
	}
	public void Awake()
	{

	}

	public void Start()
	{
		if(GameStage.instance != null)
		{
			backgroundCam = GameStage.instance.gameObject.GetComponentInChildren<tk2dCamera>();
			this.gameObject.SetActive(true);
		}
	}

	public void UpdateLocalPosition(float deltaX, float deltaY)
	{
		Transform local = transform;
		// The layer moves against the drag at this rate, e.g. deltaX 100 moves x by -7.5 before
		// the clamp.
		moveSpeed = 0.075f;
		localpos = local.localPosition;
		localpos.x -= deltaX * moveSpeed;
		localpos.y -= deltaY * moveSpeed;
		
		localpos.x = localpos.x > 50f ? 50f : localpos.x;		
		localpos.x = localpos.x < -50f ? -50f : localpos.x;
		localpos.y = localpos.y > 50f ? 50f : localpos.y;
		localpos.y = localpos.y < -50f ? -50f : localpos.y;
		local.localPosition = localpos;
	}

	public void UpdateLocalPosition(Transform originTrans, Transform targetTrans)
	{
		
		localpos = transform.localPosition;
		localMovtoDir.x = originTrans.localPosition.x - targetTrans.localPosition.x;
		// The y term is reversed relative to x, but IEMoveState also flips the y step, so both
		// axes move the layer against the origin-to-target offset: a target 10 units right of or
		// above the origin moves the layer left or down.
		localMovtoDir.y = targetTrans.localPosition.y - originTrans.localPosition.y;
		localMovtoDir.z = 0;		
		localMovtoDir = localMovtoDir.normalized;
		
		targetDis = Vector2.Distance(originTrans.localPosition, targetTrans.localPosition);
		// Stopping by name first means a new request restarts the glide from the current position
		// instead of running two glides at once.
		StopCoroutine("IEMoveState");		
		StartCoroutine("IEMoveState");
	}
	
	IEnumerator IEMoveState()
	{
		bool IsFinMovSide = false;
		bool IsFinMovUpDown = false;

		bool IsMoveToUpDown = false;
		bool IsMoveToSide = false;
		Vector2 firstpos = (Vector2)localpos;
		

		float distanceX = 0;
		float distanceY = 0;
		moveSpeed = 0.15f;
		// A normalized direction component smaller than 0.1 in size counts as no movement, and
		// that axis is marked finished at once.
		if(localMovtoDir.x >= 0.1f ||localMovtoDir.x <= -0.1f)
			IsMoveToSide = true;
		if(localMovtoDir.y >= 0.1f ||localMovtoDir.y <= -0.1f)
			IsMoveToUpDown = true;
		// The travel length is the origin-target distance divided by 50 and held in 5..50. For
		// example, 1000 gives 20 units, about 134 frames at 0.15 per frame, while 100 gives 2,
		// which is raised to 5.
		targetDis = targetDis /50;
		if(targetDis >= 50f)
		{
			targetDis = 50f;
		}
		if(targetDis <= 5f)
		{
			targetDis = 5f;
		}
		while(true)
		{	
			if(IsMoveToSide)
			{
				if(localMovtoDir.x < 0)
				{
					localpos.x -= moveSpeed;
					
				}
				else if (localMovtoDir.x > 0) 
				{
					localpos.x += moveSpeed;
					
				}
				// Absolute x offset from the position held when the coroutine started.
				distanceX = Mathf.Sqrt( (localpos.x - firstpos.x) * ( localpos.x - firstpos.x) );
				
				if(distanceX >= targetDis)
				{
					IsFinMovSide = true;
				}
			}
			else
			{
				IsFinMovSide = true;
			}
				
			if(IsMoveToUpDown)
			{	
				if(localMovtoDir.y < 0)
				{
					localpos.y += moveSpeed;
					
				}
				else if (localMovtoDir.y > 0) 
				{
					localpos.y -= moveSpeed;

				}
				distanceY = Mathf.Sqrt( (localpos.y - firstpos.y) * ( localpos.y - firstpos.y) );
				
				if(distanceY >= targetDis)
				{
					IsFinMovUpDown = true;
				}
			}
			else
			{
				IsFinMovUpDown = true;
			}
			
			localpos.x = localpos.x > 50f ? 50f : localpos.x;		
			localpos.x = localpos.x < -50f ? -50f : localpos.x;
			localpos.y = localpos.y > 50f ? 50f : localpos.y;
			localpos.y = localpos.y < -50f ? -50f : localpos.y;
			transform.localPosition = localpos;

			
			if(IsFinMovSide && IsFinMovUpDown)
			{
				break;
			}
				
			yield return null;
		}
	}
	
	/// <summary>
	/// Requires backgroundCam, which only Start assigns; the zoom factor is kept within 3.8..4.5.
	/// </summary>
	public void CameraZoomUpdate(float delta)
	{
		backgroundCam.ZoomFactor += delta;
		
		if(backgroundCam.ZoomFactor <= 3.8f)
		{
			backgroundCam.ZoomFactor = 3.8f;
		}
		if(backgroundCam.ZoomFactor >= 4.5f)
		{
			backgroundCam.ZoomFactor = 4.5f;
		}
	}
	public void ReleaseBackGround()
	{
		foreGoundMat = null;
		// Clears the renderer's shared material slot as well as the cached tint target.
		this.renderer.sharedMaterial = null ;
	}
}
