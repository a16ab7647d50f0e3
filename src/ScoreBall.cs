/*
 * Moves a score ball along a point path with HOTween, and can move a follow object along the same
 * path flattened to z = 0. When the tween completes, it notifies the game GUI, runs the optional
 * callback and plays an end effect at the ball's position. That effect is scaled by intensity and
 * given a render queue relative to the score table or the equipment menu. The ball destroys itself
 * at the end of that handler.
 */
using Holoville.HOTween;
using UnityEngine;

public class ScoreBall : MonoBehaviour
{
	public delegate void CompleteDelegate(System.Object param);

	[HideInInspector]
	public CompleteDelegate callbackMethod;
	public System.Object callBackParam;

	/// <summary>
	/// Shared by all balls. It starts at -1, and while Global.IsInvalidValue reports it invalid,
	/// the next completion stores the effect's local x scale. Later scales are based on that stored
	/// value, so they do not compound.
	/// </summary>
	static float orgExplosionScale = -1;
	/// <summary>
	/// Indexed by explosionIntensity, so only 0 to 3 are usable. Example: intensity 2 with a base
	/// scale of 1.5 gives 1.5 * 0.8 = 1.2.
	/// </summary>
	static readonly float[] ExplosionScale = new float[] { 0.4f, 0.6f, 0.8f, 1.0f };

	public void Emit(Vector3[] path, float delay, float playTime, EaseType easeType, EffectId endScoreEffect, int explosionIntensity, GameObject followObject = null)
	{
		if (path == null || path.Length <= 0)
		{
			return;
		}

		if (Global.IsInvalidValue(playTime))
		{
			// The fallback is a random 1.6 to 1.9 seconds, capped at 0.2 s per point. With 5
			// points the cap is 1.0, so the result is 1.0 s. With 10 points the cap is 2.0, so the
			// random value is used.
			playTime = Mathf.Min(UtilFunc.RandomRange(1.6f, 1.9f), path.Length * 0.2f);
		}

		// A copy, so the z flattening below never changes the caller's array.
		Vector3[] newPath = new Vector3[path.Length];
		DungeonUIMode mode = (DungeonUIMode)GameConfig.instance.optionDungeonUI;
		float dragX = GUIManager.instance.transform.position.x;

		for (int i = 0; i < path.Length; ++i)
		{
			newPath[i] = path[i];
		}

		// The effect id and the intensity ride along as parms and are read back by index in
		// OnCompleteEmition.
		HOTween.To(gameObject.transform, playTime, new TweenParms()
		.Prop("position", new Holoville.HOTween.Plugins.PlugVector3Path(newPath))
		.Loops(1)
		.Ease(easeType)
		.OnComplete(OnCompleteEmition, new object[] { endScoreEffect, explosionIntensity }));

		if (followObject != null)
		{
			for (int i = 0; i < newPath.Length; ++i)
			{
				newPath[i].z = 0;
			}

			HOTween.To(followObject.transform, playTime, new TweenParms()
			.Prop("position", new Holoville.HOTween.Plugins.PlugVector3Path(newPath))
			.Loops(1)
			.Ease(easeType));
		}
	}

	void OnCompleteEmition(TweenEvent tweenEvent)
	{
		if (GUIManager.instance.uiGameGUI != null)
		{
			GUIManager.instance.uiGameGUI.DirectScoreWithScoreBall();
		}

		if (callbackMethod != null)
		{
			callbackMethod(callBackParam);
		}

		try
		{
			// Any exception in this block is swallowed, for example a bad cast, an intensity
			// outside 0 to 3 or a missing ParticleScaler. The ball is still destroyed after it.
			EffectId endScoreEffect = (EffectId)((object[])tweenEvent.parms)[0];
			GameObject go = EffectManager.PlayEffect(endScoreEffect, null, false, true);
			if (go != null)
			{
				go.transform.position = transform.position;

				// Adds auto-destruction when the spawned effect does not already carry it.
				if (go.GetComponent<CFX_AutoDestructShuriken>() == null)
				{
					go.AddComponent<CFX_AutoDestructShuriken>();
				}

				int explosionIntensity = (int)((object[])tweenEvent.parms)[1];

				if (Global.IsInvalidValue(orgExplosionScale))
				{
					orgExplosionScale = go.transform.localScale.x;
				}

				go.GetComponent<ParticleScaler>().SetScale(orgExplosionScale * ExplosionScale[explosionIntensity]);

				ScoreTableGUI scoreTableUI = GUIManager.instance.GetWindow(WindowType.ScoreTableGUI) as ScoreTableGUI;
				NGUISetRenderQueue queueControl = go.AddComponent<NGUISetRenderQueue>();
				// The score table panel takes priority, and the equipment menu panel is only used
				// when there is no score table. With neither, the effect keeps its default queue.
				if (scoreTableUI != null)
				{
					queueControl.SetRenderQueue(scoreTableUI.gameObject.GetComponent<UIPanel>(), 1);
				}
				else
				{
					EquipmentMenuGUI equipMenu = GUIManager.instance.GetWindow(WindowType.EquipmentMenu) as EquipmentMenuGUI;
					if (equipMenu != null)
					{
						queueControl.SetRenderQueue(equipMenu.gameObject.GetComponent<UIPanel>(), 100);
					}
				}
			}
		}
		catch
		{
		}

		// Runs last, after the GUI update, the callback and the effect.
		UtilFunc.Destroy(gameObject);
	}

}
