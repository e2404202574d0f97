/*
 * One cell of a cat collection grid. Init binds it to a cat id, a click callback and a collection
 * type, and Show redraws it from StaticData and the player's owned cats. Cats whose opening level
 * is above the player's level are hidden; owned cats show their picture, name and a count or
 * strength; unowned cats show an empty picture with a disabled button. A click on an owned cat
 * records it as the selected cat and then calls the callback.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using System;

public class CatCollectionElement : MonoBehaviour
{
    public int catID;

    private Image mImage;
    private Button mButton;
    private ColoredSwitchText mColored;

    [SerializeField]
    private Text catName;
    [SerializeField]
    private Text catsCount;

    private Action clickCallBack;
    private CollectionType itemType;

    /// <summary>
    /// Set by Show; Click ignores clicks while this is false.
    /// </summary>
    private bool isOpened = true;

    private bool isAvailable = true;

    private void Awake()
    {
        mImage = GetComponent<Image>();
        mButton = GetComponent<Button>();
        mColored = catName.GetComponent<ColoredSwitchText>();
        // Clears any inspector-set listeners so that only the Click added by Init runs.
        mButton.onClick.RemoveAllListeners();
    }

    public void Init(int id, Action onClickAction, CollectionType type)
    {
        catID = id;
        clickCallBack = onClickAction;

        itemType = type;

        // Clearing again before adding means repeated Init calls leave exactly one Click listener.
        mButton.onClick.RemoveAllListeners();
        mButton.onClick.AddListener(Click);
    }

    public void Show()
    {
        // First() throws InvalidOperationException if catID is not in StaticData.CatParams.
        CatInfo item = StaticData.CatParams.Where(x => x.id == catID).First();
        isAvailable = Player.Instance.GetInfo().level >= item.levelOpen;
        if(isAvailable)
        {
            gameObject.SetActive(true);

            mImage = GetComponent<Image>();
            mButton = GetComponent<Button>();
            mColored = catName.GetComponent<ColoredSwitchText>();

            if (Player.Instance.GetInfo().playerCatsList.ContainsKey(catID))
            {
                isOpened = true;
                mImage.sprite = StaticData.CatCollectionImages[catID];
                mColored.SetActive(true);
                catName.text = Localizator.GetCatName(item.id);
                SetCount(item.rarity == Rarity.UNIQUE);
                mButton.interactable = true;
            }
            else
            {
                mImage.sprite = StaticData.CatCollectionEmptyImages[catID];
                mButton.interactable = false;
                mColored.SetActive(false);
                // An unowned cat shows the name looked up for id 0 rather than its own name.
                catName.text = Localizator.GetCatName(0);
                isOpened = false;
            }
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    private void Click()
    {
        if (isOpened)
        {
            // The selected id is written before the callback runs, so the callback can read it.
            StaticData.gameInfo.currentSelectedCatId = catID;

            if (clickCallBack != null)
            {
                clickCallBack();
            }
        }
    }

    private void SetCount(bool isUnique)
    {
        if (itemType == CollectionType.SIMPLE)
        {
            if (!isUnique)
            {
                int count = Player.Instance.GetInfo().playerCatsList[catID];

                // Integer division truncates: 2500 shows "2k", 999 shows "999", and 1999 shows
                // "1k".
                int thousands = count / 1000; 

                catsCount.gameObject.SetActive(true);
                catsCount.text = thousands == 0 ? count.ToString() : thousands.ToString() + "k";
            }
            else
            { 
                catsCount.gameObject.SetActive(false);
            }
        }
        // Battle cells show the cat's strength instead of the owned count; unlike the SIMPLE
        // branch, this one does not change the label's visibility.
        if (itemType == CollectionType.BATTLE)
        {
            catsCount.text = StaticData.CatParams.Where(x => x.id == catID).First().strength.ToString();
        }

    }
}
