/*
 * Walks a map object along a path to a destination tile as scripted movement, with an optional
 * camera follow. Awake reads the destination, the final facing and a movestateinfo, turns its
 * speed into seconds per tile, and finds a path with whole-tile locks lifted. MoveToNextNode
 * tweens the owner to the next path node, and each tween's completion calls it again until it
 * returns false. At that point the owner is snapped onto its tile, faced, given an IdleState, and
 * the state exits.
 */
using UnityEngine;
using Holoville.HOTween;
using System;
using System.Collections.Generic;

public class MapObjectEventMoveState : GameStateWithAsset
{
    public static bool IsUsedPortal { get; private set; }

    private GameMapTile destinationTile = null;
    private List<PathFinderNode> path = null;
    private int currentNode = -1;
    /// <summary>
    /// Holds the tween duration per tile in seconds, not a speed.
    /// </summary>
    private float movespeed = 1f;

    private Vector3 prevPosition = Vector3.zero;
    private DirectionType directiontype;
    private bool IsCameraMove = false;
    private float enableMoveTime = 0f;

	protected override AnimationType animationType { get { return AnimationType.Move; } }
    protected override WrapMode wrapMode { get { return WrapMode.Loop; } }
	
    public override bool IsEndable() { return true; }

    public override void Awake(params object[] parameters)
	{
		if(parameters == null)
		{
			Exit();
			return;
		}

        // Parameters: [0] destination tile, [1] DirectionType facing to apply at the end, [2]
        // movestateinfo with camera flag and speed.
        if(parameters.Length <= 4)
        {
            this.destinationTile = parameters[0] as GameMapTile;
            this.directiontype = (DirectionType) parameters[1];
            movestateinfo moveinfo = (movestateinfo) parameters[2];
            this.IsCameraMove = moveinfo.IsCamera;
            // Per-tile time is movingTimePerTile divided by the info's speed; for example 0.3 per
            // tile at speed 2 gives 0.15.
            this.movespeed = GameRule.instance.movingTimePerTile * (1f / moveinfo.movespeed);

            // A null destination means no movement: the owner is only turned to the requested
            // direction and set idle.
            if(this.destinationTile == null)
            {
                this.owner.assets.ResetRotationOnTile(this.directiontype);
                this.owner.states.PushToBack<IdleState>(null, AnimationType.Idle, WrapMode.Loop);
                Exit();
                return;
            }

            base.Awake(parameters);

            if(this.IsCameraMove)
            {
                GameCamera.MoveTo(this.owner.assets.tile);
            }

            // Map objects ask FindPath to ignore cancel-move, and whole-tile locks are lifted only
            // for the search and restored right after it.
            bool IgnorCancelMove = owner is MapObject;
            AIManager.instance.UnLockWholeTiles();
            this.path = GameStage.currentMap.FindPath(owner.assets.tile, this.destinationTile, true, IgnorCancelMove);
            AIManager.instance.LockWholeTiles();
            if (path != null)
            {
                this.owner.UnsetGameObjectMarks(true);
                // The path is walked from its end toward index 0; MoveToNextNode decrements before
                // use, so the element at Count-1 is never a step. For example, a 3-node path
                // visits indices 1 and then 0.
                this.currentNode = this.path.Count - 1;
                // If even the first step fails, the same finishing sequence as
                // OnCompleteMoveToNode runs immediately.
                if (!this.MoveToNextNode())
                {
                    this.owner.assets.ResetPositionOnTile();
                    this.owner.assets.ResetRotationOnTile(this.directiontype);
                    this.owner.states.PushToBack<IdleState>(null, AnimationType.Idle, WrapMode.Loop);

                    GUIManager.instance.uiGameGUI.HideTileMark(destinationTile, GUITileMarkType.Destination);
                    SoundManager.EndVALRITOOfCreature(ownerGo);

                    this.Exit();
                }
            }
            else
            {
                // With no path the state exits without resetting the owner or pushing IdleState.
                this.Exit();
            }
        }
    }

    public override void Start()
    {
		base.Start();
    }

    public override void Update()
    {
        base.Update();

        if(IsCameraMove)
        {
            // The camera is shifted by how far the owner's local position moved since the last
            // frame.
            GameCamera.AddTo(this.owner.transform.localPosition -  this.prevPosition);
            this.prevPosition = this.owner.transform.localPosition;
        }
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

        GameMapTile prevNode = this.owner.assets.tile;
        // The next tile is looked up on the owner's current layer (indexY) at the path node's X
        // and Y.
        GameMapTile destinationTile = GameStage.currentMap[prevNode.indexY, this.path[this.currentNode].X, this.path[this.currentNode].Y];
        if (destinationTile == null)
            return false;

        this.owner.assets.LookAt(destinationTile);
        this.owner.assets.tile = destinationTile;
        // prevPosition is resampled after the tile change, so the camera delta in Update measures
        // movement within this step only.
        this.prevPosition = this.owner.transform.localPosition;

        // The owner is tweened linearly to local (0, 0, z) on the newly assigned tile over
        // movespeed seconds, and OnCompleteMoveToNode is chained on completion.
        HOTween.To(this.ownerGo.transform, this.movespeed, new TweenParms().Prop("localPosition", new Vector3(0f, 0f, this.ownerGo.transform.localPosition.z)).Ease(EaseType.Linear).OnComplete(OnCompleteMoveToNode));

        return true;
    }

    /// <summary>
    /// Reached from each tween's OnComplete; once no further node is available, the owner is
    /// finalised and the state exits.
    /// </summary>
    private void OnCompleteMoveToNode()
    {
        if (!MoveToNextNode())
        {
            this.owner.assets.ResetPositionOnTile();
            this.owner.assets.ResetRotationOnTile(this.directiontype);
            this.owner.states.PushToBack<IdleState>(null, AnimationType.Idle, WrapMode.Loop);

            GUIManager.instance.uiGameGUI.HideTileMark(destinationTile, GUITileMarkType.Destination);
            SoundManager.EndVALRITOOfCreature(ownerGo);

            this.Exit();
        }
    }
}
