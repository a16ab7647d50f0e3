/*
 * Moves a character tile by tile along a found path during its turn, then settles everything the
 * move affects. Awake marks the battle manager as moving, finds the path, shows the destination
 * mark and starts the first step. Each step tweens the owner onto the next tile and plays the move
 * effect on the tile left behind, chaining through the tween's completion. When the path ends,
 * OnCompleteMoveToNode records the moved distance, refreshes tiles, buttons, HUD and passive
 * effects, tries a portal, moves the camera and exits, and for players it runs a deferred tag,
 * lord skill or auto play. OnDestroy clears the moving flag.
 */
using UnityEngine;
using Holoville.HOTween;
using System;
using System.Collections.Generic;

public class MoveState : GameStateWithAsset
{
    /// <summary>
    /// The tile the move started from, used at the end to update the background between the start
    /// and destination tiles.
    /// </summary>
    private Transform firstTileTransform;
    private GameMapTile destinationTile = null;
    private List<PathFinderNode> path = null;
    private int currentNode = -1;
    private Vector3 prevPosition = Vector3.zero;
    private bool IsCameraMove = false;
    private ActionButtonGUI actionButton = null;
    /// <summary>
    /// The number of steps walked, used to scale the final camera move duration.
    /// </summary>
    private int moveCameraTimeWithPathCount = 0;

	protected override AnimationType animationType { get { return AnimationType.Move; } }
    protected override WrapMode wrapMode { get { return WrapMode.Loop; } }
	
    public override bool IsEndable() { return true; }

    public override void Awake(params object[] parameters)
	{
        base.Awake(parameters);
		BattleManager.instance.ClearReconizeTarget();
        BattleManager.instance.SetCharacterMoving(true);

		// Only one- or two-element parameter arrays are handled; [0] is the destination tile.
		if(parameters != null && parameters.Length <= 2)
		{
            this.destinationTile = parameters[0] as GameMapTile;
            if (this.destinationTile == null)
            {
                Exit();
                return;
            }

            this.firstTileTransform = this.owner.assets.tile.transform;
            
            // Players get the quick-move option in FindPath; other character types do not.
            bool i_quickmove = this.owner != null ? this.owner.characterType == CharacterType.Player : false;
            this.path = GameStage.currentMap.FindPath(owner.assets.tile, this.destinationTile, i_quickmove);
			if (this.path != null)
			{
                // Count-1 steps are walked because the node at Count-1 is skipped; a 4-node path
                // gives 3 steps and a final camera move of 3 × movingTimePerTile.
                this.moveCameraTimeWithPathCount = this.path.Count -1;

                GUIManager.instance.uiGameGUI.ShowTileMark(this.destinationTile, GUITileMarkType.Destination);

                // The start tile's effect is cleared and the tile is given the MovableTile
                // attribute before the owner leaves it.
                owner.assets.tile.UnsetTileEffect(true);
                owner.assets.tile.SetAttribute(TileAttribute.MovableTile, true);
                this.currentNode = this.path.Count - 1;
                this.MoveToNextNode();
            }
			else
			{
				this.Exit();
			}
		}
    }

    public override void OnDestroy()
    {
        BattleManager.instance.SetCharacterMoving(false);
        base.OnDestroy();
    }

    public override void Start()
    {
		base.Start();

        if (this.owner.camp.campType == CampType.Ally)
        {
            GUIManager.instance.uiGameGUI.ShowUIAsMoving();
        }
    }

    public override void Update()
    {
        base.Update();
    }

    private bool MoveToNextNode()
    {
        if (this.path == null)
            return false;

        --this.currentNode;
        if (this.currentNode < 0)
        {
            this.path.Clear();
            this.path = null;
            return false;
        }

        if (this.currentNode >= this.path.Count)
        {
            return false;
        }

        GameMapTile destinationTile = GameStage.currentMap[this.owner.assets.tile.indexY, this.path[this.currentNode].X, this.path[this.currentNode].Y];
        if (destinationTile == null)
            return false;

        this.owner.assets.LookAt(destinationTile);

        Transform prevTileTransform = this.owner.assets.tile.transform;

		this.owner.assets.tile = destinationTile;
        this.prevPosition = this.owner.transform.localPosition;
        
        // After the tile is reassigned, the tween moves the owner to (0, 0, z) over
        // movingTimePerTile divided by the character's moveSpeed; for example 0.3 at speed 1.5
        // gives 0.2.
        this.owner.assets.ResetPositionOnTile();

        HOTween.To(this.ownerGo.transform, GameRule.instance.movingTimePerTile * (1f / this.owner.data.moveSpeed), new TweenParms().Prop("localPosition", new Vector3(0f, 0f, this.ownerGo.transform.localPosition.z)).Ease(EaseType.Linear).OnComplete(OnCompleteMoveToNode));

        // The moving effect plays on the tile just left, found through the transform saved before
        // the reassignment.
        GameMapTile prevTile = prevTileTransform.gameObject.GetComponent<GameMapTile>();
        prevTile.PlayCharacterMoving(this.owner);

        return true;
    }

	private void OnCompleteMoveToNode()
    {
        if (!MoveToNextNode())
        {
            // Moved range is the path distance from the original position tile to the current tile
            // plus the distance already used this turn; for example 2 + 1 = 3.
            int distance = this.owner.orgPositionTile.GetDistanceWithPath(this.owner.assets.tile);
            this.owner.stats.movedRangeNum = distance + BattleManager.instance.GetUsedDistance();
            // The camera move is on by default here and is switched off by UsePortalState when a
            // portal is taken.
            this.IsCameraMove = true;

            this.actionButton = GUIManager.instance.GetWindow(WindowType.ActionButtonGUI) as ActionButtonGUI;

            this.owner.CollectCastableTilesBySkillCasting(this.owner.assets.tile);
            if (owner.characterType == CharacterType.Player)
                this.owner.assets.tile.SetTileEffect(TileAttribute.SelectedObject, false);
            this.actionButton.UpdateActionButtonState();

            Player player = this.owner as Player;
            bool isUsedPortal = false;
            if (player != null)
            {
                this.owner.assets.hud.UpdateHud();

                // A player tries a portal only while its AI is running, and the result tells the
                // action button whether one was used; monsters always try it.
                if(player.isRunningAI)
                {
                    isUsedPortal = UsePortalState();
                }
                this.actionButton.MoveComplete(isUsedPortal);
            }

            Monster monster = this.owner as Monster;
            if (monster != null)
            {
                UsePortalState();
            }
            
            this.owner.assets.ResetPositionOnTile();
            GUIManager.instance.uiGameGUI.HideTileMark(this.destinationTile, GUITileMarkType.Destination);
            SoundManager.EndVALRITOOfCreature(ownerGo);
            GameStage.instance.UpdatePassiveEffectInvocations(UpdatingInvocationTiming.EnvironmentChanged);
            GameStage.instance.UpdatePerAllyStandOnTilePrecondition(owner.camp);
            

            if (IsCameraMove)
            {
                // The camera moves to the new tile unless the owner is in the Cast action phase,
                // while the background is updated from the start tile to the destination tile.
                if (this.owner.currentAction != ActionPhase.Cast)
                    GameCamera.MoveTo(this.owner.assets.tile, GameRule.instance.movingTimePerTile * this.moveCameraTimeWithPathCount);
                GameStage.backgroundmgr.UpdateLocalPosition(firstTileTransform, destinationTile.transform);
            }

            this.owner.CountMoveableTiles();
            
            // Exit comes before the deferred checks, which need the player's current state to be
            // HandleInputState.
            this.Exit(); // Move state complete

            if (player != null)
            {
                // A deferred tag execution takes priority, then a reserved lord skill; auto play
                // runs only if neither happened.
                if (!BattleManager.instance.tagManager.DoDeferredTagExecution() &&
                    !ExecuteDeferredLordSkill(player))
                {
                    ExecuteAutoPlay(player);
                }
            }
        }
    }

	/// <summary>
	/// Returns true when the owner stands on a portal whose link is open and whose linked tile
	/// holds no character. It then calls UsePortal unless the AI is using a skill target, and turns
	/// off the camera move either way.
	/// </summary>
	private bool UsePortalState()
	{
        CharactersAI ai = this.owner.ai as CharactersAI;

        GameMapPortal portal = owner.assets.tile.portal;
        if (portal == null)
            return false;

        if (portal.IsClosedLink == true)
            return false;

        if (portal.linkedPortal == null)
            return false;

        if (portal.linkedPortal.tile.HasCharacterIgnoreItem)
            return false;

        if(!ai.IsUsingSkillTarget())
            this.owner.UsePortal();

        IsCameraMove = false;
        return true;
	}

    /// <summary>
    /// Runs a reserved lord skill only when the player is back in HandleInputState, and returns
    /// whether one ran.
    /// </summary>
    private bool ExecuteDeferredLordSkill(Player player)
    {
        if (!player.states.IsEqualState<HandleInputState>())
            return false;

        return player.ExecuteReservedLordSkill();
    }

    /// <summary>
    /// Starts the player's AI when auto play is on and the player is waiting for input.
    /// </summary>
    private bool ExecuteAutoPlay(Player player)
    {
        if (!player.states.IsEqualState<HandleInputState>())
            return false;

        if (player.isAutoPlay)
        {
            player.RunAI();
            return true;
        }

        return false;
    }
}
