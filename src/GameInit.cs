/*
 * Publishes itself through the static Instance in Awake and builds the GameDataManager from the
 * Resources asset "Starting Data".
 */
using ScriptableObjectData;
using UnityEngine;

public class GameInit : MonoBehaviour
{
    public static GameInit Instance;

    public GameDataManager GameDataManager { get; private set; }

    private void Awake()
    {
        Instance = this;
        GameDataManager = new GameDataManager(Resources.Load<StartingData>("Starting Data"));
    }
}
