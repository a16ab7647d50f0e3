/*
 * Moves the owner through a portal tile to its linked tile in a single Awake. It rejects a missing
 * link, a closed portal or an occupied destination, and tells a manually controlled owner why.
 * Otherwise it saves the pre-teleport position on the battle manager's stack for
 * RetractTeleportState and relocates the owner. It then refreshes effects, camera, HUD and the
 * input or AI phase, exits, and queues a DelayState followed by an EndActionState.
 */
using UnityEngine;
using Holoville.HOTween;
using System;

public class TeleportState : GameStateWithAsset
{
    protected override AnimationType animationType { get { return AnimationType.None; } }
    protected override WrapMode wrapMode { get { return WrapMode.Loop; } }

    public override bool IsEndable() { return true; }

    public override void Awake(params object[] parameters)
    {
        base.Awake(parameters);

        if(parameters == null)
        {
            Exit();
            return;
        }

        if(parameters.Length <= 1)
        {
            // parameters[0] is the portal tile the owner is using.
            GameMapTile portal = parameters[0] as GameMapTile;

            // Unity's object truth test is used, so a destroyed tile also makes the state exit.
            if (!portal)
            {
                Exit();
                return;
            }

            if (portal.linkedTile == null)
            {
                Exit();
                return;
            }

            // A closed portal or an occupied linked tile cancels the teleport, and only owners not
            // run by AI see the alarm message.
            if (portal.portal.IsClosedLink)
            {
                if (this.owner.isRunningAI == false)
                {
                    AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(BattleString.CannotUsePortalTileBlock));
                }
                Exit();
                return;
            }

            if (portal.linkedTile.HasCharacterIgnoreItem)
            {
                if (this.owner.isRunningAI == false)
                {
                    AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(BattleString.CannotUsePortalLinkedBlock));
                }
                Exit();
                return;
            }

            portal = portal.linkedTile;

            this.owner.UnsetGameObjectMarks(true);

            this.owner.assets.tile.SetAttribute(TileAttribute.None);

            // The stored distance is this turn's moved range minus the distance already used; for
            // example movedRangeNum 5 with 2 used stores 3, pushed with the original and current
            // tiles.
            int moveDistance = this.owner.stats.movedRangeNum - BattleManager.instance.GetUsedDistance();
            BattleManager.instance.PushGameMapTile(this.owner.orgPositionTile, this.owner.assets.tile, moveDistance);

            // The original position is moved to the destination, so later move distances count
            // from the far side of the portal.
            this.owner.ResetOrgPosition(portal);
            this.owner.assets.tile = portal;
            this.owner.transform.localPosition = Vector3.zero;
            this.owner.assets.ResetPositionOnTile();

            GUIManager.instance.uiGameGUI.HideCastTrargetHudUsingPortal();
            GameStage.instance.UpdatePassiveEffectInvocations(UpdatingInvocationTiming.EnvironmentChanged);
            GameStage.instance.UpdatePerAllyStandOnTilePrecondition(owner.camp);
            GameCamera.MoveTo(owner.assets.tile, 0.3f);

            this.owner.assets.hud.UpdateHud();

            if(this.owner is Player && this.owner.isRunningAI == false)
            {
                BattleManager.instance.SetAssigendTarget(null);
                BattleManager.instance.SetAssigendSkillIndex(-1);
                ActionButtonGUI actionButton = GUIManager.instance.GetWindow(WindowType.ActionButtonGUI) as ActionButtonGUI;
                this.owner.CollectCastableTilesBySkillCasting(this.owner.assets.tile);
                actionButton.MoveComplete(false);
            }

            // AI owners are set back to the phase that searches for a tile with a target from the
            // new position.
            if(this.owner.isRunningAI == true)
            {
                CharactersAI ai = this.owner.ai as CharactersAI;

                ai.SetActionPhase(AIActionPhase.RefindTileWithTarget);
            }
            
            Exit(); // 포탈 스테이트 종료. (메인 포탈 액션의 경우 일반액션으로 돌아가지만, 파생포탈 액션은 이후 범위에서 턴 종료를 하게된다)
            
            this.owner.RemarkCurrentPosition();
            this.owner.CountMoveableTiles();
            // After exiting, a DelayState with 0.2 is queued ahead of the EndActionState, giving a
            // short pause before the action ends.
            this.owner.states.PushToBack<DelayState>(null, 0.2f);
            this.owner.states.PushToBack<EndActionState>();
        }
    }

    public override void Start()
    {
        base.Start();
    }

    protected override void OnEndFrame()
	{
		base.OnEndFrame();
	}
}
