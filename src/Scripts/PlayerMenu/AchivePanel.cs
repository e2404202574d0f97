/*
 * Redraws every achievement element in the inspector-set array each time the panel is enabled, so
 * the panel reflects progress made while it was hidden.
 */
using UnityEngine;

public class AchivePanel : MonoBehaviour
{
    [SerializeField]
    private AchievementElement[] playerAchievs;

   

    private void OnEnable()
    {
        int i = 0;
        for (i = 0; i < playerAchievs.Length; i++)
        {           
            playerAchievs[i].Show();
        }
        
    }
}
