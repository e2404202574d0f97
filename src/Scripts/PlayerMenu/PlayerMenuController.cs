/*
 * Single-instance controller for the player menu that switches to the Map or Match3Scene scene by
 * name and stores the sound setting.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace CatMenu
{
    public class PlayerMenuController : MonoBehaviour
    {
        private static PlayerMenuController _instance;

        private void Awake()
        {
            if (_instance == null)
            {
                _instance = this;
            }
            else
            {
                Destroy(gameObject);
            }
        }

        public static PlayerMenuController GetInstance()
        {
            return _instance;
        }

        internal void BackToMap()
        {
            SceneManager.LoadScene("Map");
        }
        internal void LoadMatch3scene()
        {
            SceneManager.LoadScene("Match3Scene");
        }
        internal void TurnOnOffSound(bool enable)
        {
            // Stores 1f for on and 0f for off, the same values MenuController writes.
            StaticData.Sound = enable ? 1f : 0f;
        }
    }
}
