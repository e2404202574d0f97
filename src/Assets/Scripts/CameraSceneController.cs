/*
 * Switches the scene between a map view and a game view by toggling two serialized object lists
 * and choosing which camera GetActiveCamera returns. Assigning State drives everything. GAME_VIEW
 * hides the map objects, shows the game objects and runs the game controller. MAP_VIEW hides the
 * game objects, shows the map objects and runs the map controller, and hiding the map stops the
 * map controller. Start sets MAP_VIEW, so the map runs first.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Singleton
/// </summary>
public class CameraSceneController : MonoBehaviour
{
    private static CameraSceneController _instance;
    
    [SerializeField]
    [Header("Objects needs activated for map")]
    List<GameObject> mapObjects;
    [SerializeField]
    [Header("Objects needs activated for game")]
    List<GameObject> gameObjects;

    [SerializeField]
    Camera mapCamera;
    [SerializeField]
    Camera gameCamera;

    /// <summary>
    /// Camera set by the last show call; it stays null until a scene is first shown and is not
    /// cleared when a scene is hidden.
    /// </summary>
    Camera mCamera;

    private GameState _state = GameState.MAP_VIEW;

    public GameState State
    {
        get { return _state; }
        set
        {
            _state = value;
            // The hide step runs before the show step, so an object listed in both lists ends up
            // active, and the game is run only after its objects are active.
            if (_state == GameState.GAME_VIEW)
            {
                SetActiveMapScene(false);
                SetActiveGameScene(true);

                Game.GameController.GetInstance().Run();
            }
            if (_state == GameState.MAP_VIEW)
            {
                SetActiveGameScene(false);
                SetActiveMapScene(true);
            }
        }
    }

    void Awake()
    {
        if (_instance == null)
            _instance = this;
        else
            Destroy(this.gameObject);
    }

    void Start()
    {
        Init();
    }

    public static CameraSceneController GetInstance()
    {
        return _instance;
    }

    void Init()
    {
        State = GameState.MAP_VIEW;
    }

    public Camera GetActiveCamera()
    {
        return mCamera;
    }

    void SetActiveGameScene(bool isActive)
    {
        for (int i = 0; i < gameObjects.Count; i++)
        {
            gameObjects[i].SetActive(isActive);
        }
        if (isActive)
        {
            mCamera = gameCamera;
        }
    }

    void SetActiveMapScene(bool isActive)
    {
        for (int i = 0; i < mapObjects.Count; i++)
        {
            mapObjects[i].SetActive(isActive);
        }
        if (isActive)
        {
            mCamera = mapCamera;
            Map.MapController.GetInstance().Run();
        }
        else
        {
            Map.MapController.GetInstance().Stop();
        }
    }
}
