using UnityEngine;

/// <summary>
/// Advances the AI's action phase by one step and starts the planned move. Each of the four move
/// phases maps to its follow-up phase before MoveToTargetTile is called. Only the portal move
/// passes true to that call. Any other phase leaves IsActed false.
/// </summary>
public class AIStatePhaseMove : AIStatePhaseState {

    public AIStatePhaseMove() {
    }

    public override void InitController(AIStatePhaseController ctrl) {
        base.InitController(ctrl);
    }

    public override void SetState(AIStatePhaseInterface state) {
    }

    public override void Execute(CharactersAI ai) {
        // Cleared each call, so an unmatched phase reports no action.
        IsActed = false;

        switch (ai.AIPhaseAction) {
            case AIActionPhase.EnableMove:
                // The next phase is set before the move starts.
                ai.SetActionPhase(AIActionPhase.CompletedAction);
                ai.MoveToTargetTile(false);
				IsActed = true;
                break;
            case AIActionPhase.EnableToMoveWithAttack:
                ai.SetActionPhase(AIActionPhase.CompletedMoveEnableAttack);
                ai.MoveToTargetTile(false);
				IsActed = true;
                break;
            case AIActionPhase.EnableMoveTakeSkill:
                ai.SetActionPhase(AIActionPhase.InplaceTakeSkill);
                ai.MoveToTargetTile(false);
				IsActed = true;
                break;
            case AIActionPhase.EnablePortalMove:
                ai.SetActionPhase(AIActionPhase.RefindTileWithTarget);
                // The follow-up phase asks for the tile and target to be found again after the
                // portal move.
                ai.MoveToTargetTile(true);
				IsActed = true;
                break;
        }
    }

    public override bool IsExecuted() {
        return base.IsExecuted();
    }
}
