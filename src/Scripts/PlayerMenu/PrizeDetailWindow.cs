/*
 * Shows one wheel-of-fortune prize. The id indexes both StaticData.PopupPrizeItemImages and
 * StaticData.FortunePrizes, so both must have an entry for it.
 */
using UnityEngine;
using UnityEngine.UI;

public class PrizeDetailWindow : MonoBehaviour
{
    [SerializeField]
    private Image prizeImage;
    [SerializeField]
    private Text quantityText;
    [SerializeField]
    private Button getRewardButton;

    private int _currItemId;

    private void Awake()
    {
        getRewardButton.onClick.AddListener(Click);
    }

    private void Click()
    {

    }

    public void Show(int id)
    {
        _currItemId = id;
        prizeImage.sprite = StaticData.PopupPrizeItemImages[id];
        // For example, a reward of 5 shows "x5".
        quantityText.text = "x" + StaticData.FortunePrizes[id].reward.ToString();
    }

}
