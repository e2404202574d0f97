/*
 * Logs an analytics event each time the screen state is assigned, picking the event key from the
 * new GameState. Assigning State stores the value and sends at once, so assigning the same value
 * twice logs twice.
 */
using UnityEngine;

/// <summary>
/// Singleton - логгирование перехода между страницами
/// </summary>
public class GameAnalyticsManager : MonoBehaviour
{
    private static GameAnalyticsManager _instance;

    private GameState _state;
    
    public GameState State
    {
        get { return _state; }
        set
        {
            _state = value;
            SendAnalytics();
        }
    }

    void Awake()
    {
        if (_instance == null)
            _instance = this;
        else
            Destroy(this.gameObject);       
    }

    public static GameAnalyticsManager GetInstance()
    {
        return _instance;
    }

    void SendAnalytics()
    {
        // Each listed state maps to one key from _define; for example, assigning MAP_VIEW logs
        // mapActionKey.
        switch (_state)
        {
            case GameState.MENU:
                Analytics.LogEvent(_define.menuActionKey);
                break;
            case GameState.MAP_VIEW:
                Analytics.LogEvent(_define.mapActionKey);
                break;
            case GameState.GAME_VIEW:
                Analytics.LogEvent(_define.gameScreenActionKey);
                break;
            case GameState.PLAYER_MENU:
                Analytics.LogEvent(_define.playerMenuActionKey);
                break;
            case GameState.SHOP_VIEW:
                Analytics.LogEvent(_define.playerShopActionKey);
                break;
            case GameState.COLLECTION_VIEW:
                Analytics.LogEvent(_define.catCollectionActionKey);
                break;
            case GameState.WHEEL_OF_FORTUNE:
                Analytics.LogEvent(_define.wheelActionKey);
                break;
            // Any state without a case here sends nothing.
            default:
                break;
        }
    }
}
