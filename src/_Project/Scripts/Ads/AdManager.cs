using UnityEngine;
using UnityEngine.Advertisements;

namespace Advertise
{
    public class AdManager : MonoBehaviour
    {
        public string bannerId;
        public string iosBannerId;
        public string fullScreenBannerId;
        public string iosFullScreenBannerId;
        public string unityAdId;
        public string iosUnityAdId;

        public bool testMode;

		private static AdManager _instance;
        
        void Awake()
        {
            if (_instance == null)
                _instance = this;
            else
                Destroy(gameObject);
            
        }

        void Start()
        {
            InitAdv();
        }
        #region interface
        public static AdManager GetInstance()
        {
            return _instance;
        }
        #endregion
        void InitAdv()
        {
			if(StaticData.availableAd)
#if UNITY_IOS
				AdCernel.GetInstance().InitAd(iosBannerId, iosFullScreenBannerId, iosUnityAdId, testMode);
#else
				AdCernel.GetInstance().InitAd(bannerId, fullScreenBannerId, unityAdId, testMode);
#endif
        }
        //Turn off advertisement
        public void TurnOffAdv()
        {
            Debug.Log("TurnOffAdv");
            StaticData.availableAd = false;
            AdCernel.GetInstance().HideAd(AdType.BANNER);
            StaticData.SaveData();
        }
    }
}
