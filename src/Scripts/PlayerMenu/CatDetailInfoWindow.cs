/*
 * Fills the cat detail window for a cat id. Name, picture, localized rarity and strength come from
 * StaticData and the cat's CatInfo, and the quantity comes from the player's owned-cats
 * dictionary.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
public class CatDetailInfoWindow : MonoBehaviour
{
    [SerializeField]
    private Text catNameText;
    [SerializeField]
    private Image catImage;
    [SerializeField]
    private Text rarityText;
    [SerializeField]
    private Text quanityText;
    [SerializeField]
    private Text catFrolicText;

    public void Show(int catId)
    {
        // First() throws if the id is not in StaticData.CatParams.
        Rarity rarity = StaticData.CatParams.Where(x => x.id == catId).First().rarity;     

        catNameText.text = Localizator.GetCatName(catId);
        catImage.sprite = StaticData.CatImages[catId];
        rarityText.text = Localizator.GetRarityText(rarity);
        catFrolicText.text = StaticData.CatParams.Where(x => x.id == catId).First().strength.ToString();
        // The dictionary indexer throws KeyNotFoundException for a cat the player doesn't own;
        // collection cells enable their button only for owned cats.
        quanityText.text = Player.Instance.GetInfo().playerCatsList[catId].ToString();
    }
}
