/// <summary>
/// One phase of a character's AI turn, run by an AIStatePhaseController.
/// </summary>
public interface AIStatePhaseInterface
{
	void InitController(AIStatePhaseController ctrl);

	void SetState(AIStatePhaseInterface state);

	void Execute(CharactersAI ai);

	bool IsExecuted();
}
