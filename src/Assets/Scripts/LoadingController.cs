/*
 * Runs the startup scene. Awake can wipe saved settings and progress, then loads static data,
 * picks the language and keeps the screen awake, and the object survives scene loads. Start sets
 * up notifications, timers, the splash coroutine and the Parse backend. When the splash counter
 * reaches _define.splashScreenTimer, the session is counted, an interstitial is shown and the next
 * scene loads. On quit, the last-played time is saved and an end-of-session event is logged.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingController : MonoBehaviour
{
    [SerializeField]
    private bool clearSettings;

    [Header("Splash")]
    [SerializeField]
    private GameObject splash1;
    [SerializeField]
    private GameObject splash2;

    void Awake()
    {

        if (clearSettings)
            ClearSettings();

        StaticData.Init();

        // Any system language other than Russian falls back to English.
        Localizator.activeLanguage = Application.systemLanguage == SystemLanguage.Russian ? Language.RUSSIAN : Language.ENGLISH;

        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        DontDestroyOnLoad(this.gameObject);
    }

    void Start()
    {
        NotificationManager.GetInstance().Init();
        BaseTimerManager.GetInstance().Run();

        StopAllCoroutines();
        StartCoroutine(WaitForLoading(_define.splashScreenTimer));
        
        // An InvalidOperationException from the backend setup is only logged, so the splash timer
        // keeps running.
        try
        {
            GameObject initializer = new GameObject { name = "ParseInitializeBehavior" };
            Parse.ParseInitializeBehaviour parseObject = initializer.AddComponent<Parse.ParseInitializeBehaviour>();
            parseObject.applicationID = "YOUR_PARSE_APPLICATION_ID";
            parseObject.dotnetKey = "YOUR_PARSE_DOTNET_KEY";

            CloudBattleDataKeeper.Init();
        }
        catch(System.InvalidOperationException e)
        {
            Debug.Log(e.Message);
        }        
    }

    void ClearSettings()
    {
        PlayerPrefs.DeleteAll();
        Serializator.RemoveProgress();
    }

    void OnApplicationQuit()
    {
        StaticData.gameInfo.lastTimePlayed = ConnectionManager.GetTime();
        StaticData.SaveData();


        Analytics.LogEvent(_define.endSessionKey, new Dictionary<string, object>
        {    {_define.endSessionKey, true}, });
    }

    void LoadNextScene()
    {
        StopAllCoroutines();
        StaticData.sessionCount++;
        Advertise.AdCernel.GetInstance().ShowBanner(AdType.INTERSTITIAL);

        // The target scene must come directly after this one in the build order.
        int nextSceneIndex = SceneManager.GetActiveScene().buildIndex + 1;
        SceneManager.LoadScene(nextSceneIndex);

        Analytics.LogEvent(_define.startSessionKey, new Dictionary<string, object>
        {    {_define.startSessionKey, "Session_"+StaticData.sessionCount}, });
    }

    IEnumerator WaitForLoading(int time)
    {
        int _counter = 0;

        splash1.SetActive(true);
        splash2.SetActive(false);
        while(true)
        {
            // The check uses the counter value from before the increment. With time 5, the loop
            // waits five steps of _define.timeStep and loads on the sixth pass. The second splash
            // appears on the third pass, after two waits.
            if (_counter++ >= time)
            {
                LoadNextScene();
                yield break;
            }

            if (_counter >= 3)
            {
                splash1.SetActive(false);
                splash2.SetActive(true);
            }

            yield return new WaitForSeconds(_define.timeStep);
        }        
    }
}
