/// <summary>
/// A part of a character (data, assets, AI, stats, skills, effects, states) that the character
/// calls in order at each phase of the game and on every update.
/// </summary>
public interface IDataContainer
{
	void StartGame();
	void GameOver();

	void StartCampTurn();
	void EndCampTurn();

	void StartTurn();
	void ClearTurn();
	void EndTurn();
	void StartSystemTurn();

	void Update();
	void ResumeGame();
}
