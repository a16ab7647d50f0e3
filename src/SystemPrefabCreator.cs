/*
 * Creates a DirectionManager from its prefab under this object when the game scene raises
 * CreatePrefab; the subscription is made in Start.
 */
using UnityEngine;

public class SystemPrefabCreator : MonoBehaviour
{
    [SerializeField]
    private DirectionManager directionManagerPrefab;

    void Start()
    {
        EventGenerator.instance.OnGameScene += OnGameSceneEvent;
    }

    /// <summary>
    /// Removes the handler that Start added.
    /// </summary>
    void Destroy()
    {
        EventGenerator.instance.OnGameScene -= OnGameSceneEvent;
    }

    void CreateDirectionManager()
    {
        DirectionManager go = Instantiate(directionManagerPrefab) as DirectionManager;
        UtilFunc.SetTransform(go.gameObject, this.gameObject.transform, directionManagerPrefab.transform);
    }

    public void OnGameSceneEvent(GameSceneEvent gameSceneEvent)
    {
        switch(gameSceneEvent)
        {
            // Other scene events are ignored.
            case GameSceneEvent.CreatePrefab:
                CreateDirectionManager();
                break;
        }
    }

}
