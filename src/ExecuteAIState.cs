/*
 * Runs the owner's AI, for a Ruler also before any check, and exits at once when the owner is
 * acting, is dead or the mission completion flag is set; while a stop-type effect holds it
 * finishes the turn instead.
 */
using UnityEngine;

public class ExecuteAIState : GameState
{	
	public ExecuteAIState()
	{
	}
	
	public override bool IsEndable() 
	{
		return true;
	}
	
	public override void Awake( params object[] parameters )
	{
		base.Awake (parameters);
		if( owner as Ruler )
		{
			owner.ai.Execute();
		}
		
		if( owner.IsActing() || owner.stats.IsDead() || GameStage.instance.missionMgr.isCheckMssionCompleted == true )
		{
			Exit();
			return;
		}
		
		StatusEffectContainer eContainer = owner.effects;
		// Stop, ForcedStop or Sleep ends the turn without running the AI and without calling Exit.
		if( eContainer.HasTakableEffect(SkillEffectType.Stop,StatusEffectContainerType.All) == true || eContainer.HasTakableEffect(SkillEffectType.ForcedStop,StatusEffectContainerType.All) == true || eContainer.HasTakableEffect(SkillEffectType.Sleep,StatusEffectContainerType.All) == true )
		{
			owner.FinishTurn();
			return;
		}
		
		
		owner.ai.Execute();
	}
	
	public override void Start ()
	{
		base.Start ();
		Exit();
	}
}
