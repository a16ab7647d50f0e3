/// <summary>
/// Lifecycle hooks for game start and over, camp turns, turns, system turns, update and resume.
/// </summary>
public interface IBasicDataContainer : IDataContainer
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
