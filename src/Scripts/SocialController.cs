/*
 * A scene singleton that opens fixed external pages, one social group page and two app-store
 * pages, through Application.OpenURL. Duplicate instances destroy themselves in Awake.
 */
using UnityEngine;

public class SocialController : MonoBehaviour
{
    private static SocialController _instance;

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    public static SocialController GetInstance()
    {
        return _instance;
    }

    public void GoToVkGroupPage()
    {
        Application.OpenURL("https://vk.com/go.cats");
    }

    public void GoToCompanyAccountPage()
    {
        Application.OpenURL("market://search?q=selrarel&c=apps");      
    }

    public void GoToCatsOfflinePage()
    {
        Application.OpenURL("market://details?id=com.selrarel.cats.go.offline");
    }
}
