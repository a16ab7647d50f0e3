/*
 * Undoes a portal move by sending the owner through the given tile's link. The whole move happens
 * in Awake. The owner's marks and tile attribute are cleared and its original position is reset
 * from the tile popped off the battle manager's stack. The owner is then placed on the linked
 * tile, effects, camera and HUD are refreshed, and the state exits and queues an EndActionState.
 */
using UnityEngine;
using Holoville.HOTween;
using System;

public class RetractTeleportState : GameStateWithAsset
{
    private float delaytime;
    private bool IsActing;

    protected override AnimationType animationType { get { return AnimationType.None; } }
    protected override WrapMode wrapMode { get { return WrapMode.Loop; } }

    public override bool IsEndable() { return true; }

    public override void Awake(params object[] parameters)
    {
        this.delaytime = 0f;
        this.IsActing = false;
        GameMapTile portal = parameters[0] as GameMapTile;

        if (portal == null)
        {
            Exit();
            return;
        }

        // The destination is the given tile's linkedTile, not the tile passed in.
        portal = portal.linkedTile;

        if (portal == null)
        {
            Exit();
            return;
        }

        this.owner.UnsetGameObjectMarks(true);

        this.owner.assets.tile.SetAttribute(TileAttribute.None);
        // The popped tile comes from the stack that TeleportState fills through PushGameMapTile.
        this.owner.ResetOrgPosition(BattleManager.instance.PopGameMapTile());
        this.owner.assets.tile = portal;
        this.owner.transform.localPosition = Vector3.zero;
        this.owner.assets.ResetPositionOnTile();

        GUIManager.instance.uiGameGUI.HideCastTrargetHudUsingPortal();
        GameStage.instance.UpdatePassiveEffectInvocations(UpdatingInvocationTiming.EnvironmentChanged);
        GameStage.instance.UpdatePerAllyStandOnTilePrecondition(owner.camp);
        GameCamera.MoveTo(portal, 0.3f);
        IsActing = true;

        this.owner.assets.hud.UpdateHud();

        // Only a player under manual control has its assigned target and skill index cleared and
        // its castable tiles and action button refreshed.
        if (this.owner is Player && this.owner.isRunningAI == false)
        {
            BattleManager.instance.SetAssigendTarget(null);
            BattleManager.instance.SetAssigendSkillIndex(-1);
            ActionButtonGUI actionButton = GUIManager.instance.GetWindow(WindowType.ActionButtonGUI) as ActionButtonGUI;
            this.owner.CollectCastableTilesBySkillCasting(this.owner.assets.tile);
            actionButton.MoveComplete(false);
        }

        this.owner.RemarkCurrentPosition();
        this.owner.CountMoveableTiles();

        Exit();

        this.owner.states.PushToBack<EndActionState>();
    }

    public override void Start()
    {
        base.Start();
    }

    public override void Update()
    {
        base.Update();
    }
}
