/*
 * Fills the win dialog. It grants the base reward and shows its amount. When isAdReward is set, it
 * also grants a random bonus prize and shows that prize's amount and image; otherwise the bonus
 * label and image are hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class PlayerWonWindow : MonoBehaviour {

    [SerializeField]
    private Text baseRewardLabel;
    [SerializeField]
    private Text addRewardLabel;
    [SerializeField]
    private Image addRewardImage;

    private RewardInfo addReward;

    public void Show(RewardInfo baseReward, bool isAdReward)
    {
        baseReward.GetReward();
        baseRewardLabel.text = baseReward.reward.ToString();

        if (isAdReward)
        {
            // Integer Random.Range excludes its upper bound, so sectorIdx is 3 to 10. The same
            // index selects both the prize and its popup sprite.
            var sectorIdx = UnityEngine.Random.Range(3, 11);
            addReward = StaticData.FortunePrizes[sectorIdx];
            addReward.GetReward();
            addRewardLabel.text = addReward.reward.ToString();

            addRewardImage.sprite = StaticData.PopupPrizeItemImages[sectorIdx];
        }

        addRewardLabel.gameObject.SetActive(isAdReward);
        addRewardImage.gameObject.SetActive(isAdReward);
    }
};
