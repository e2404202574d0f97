/*
 * Builds and lays out the grid of cat collection cells. On its first call, Init picks the cats
 * that are available or already owned, sorts them, and creates one CatCollectionElement per cat
 * under the grid, each wired to open the cat detail window. Every call to Init then updates the
 * "more cats at level N" label and redraws the cells. OnEnable updates the label and resizes the
 * content height to the cell count, and ScaleGrid rescales cells from the 720x1280 reference
 * resolution that Init sets.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class CatCollectionPanel : MonoBehaviour
{
    /// <summary>
    /// Cell size at the 720x1280 reference; its y is also the row height used by FitCatsContent.
    /// </summary>
    public Vector2 cellSize;
    /// <summary>
    /// Cells per row, used by FitCatsContent; must be non-zero or that division throws.
    /// </summary>
    public int rowSize;
    private List<CatCollectionElement> playerCats;

    [SerializeField]
    private GridLayoutGroup playerCatsContent;
    [SerializeField]
    private GameObject notAvailableCatsLabel;
    [SerializeField]
    private Text notAvailableCatsText;

    private List<CatInfo> currAvailableCats;

    private Vector2 defaultResolution;
    private float newHeight;
    private float newWidth;

    private void Awake()
    {
        
    }

    public void Init()
    {
        defaultResolution.x = 720;
        defaultResolution.y = 1280;

        // The list is built only once, so later Init calls reuse the existing cells rather than
        // rebuilding the list.
        if (currAvailableCats == null)
        {
            currAvailableCats = StaticData.CatParams.Where(x => x.available || (!x.available && Player.Instance.GetInfo().playerCatsList.ContainsKey(x.id))).ToList();
            GenerateItems();
        }
        CheckAvailability();
        ShowItems();
    }

    private void OnEnable()
    {
        CheckAvailability();
        FitCatsContent();
    }

    private void ScaleGrid()
    {
        Vector2 phoneRes = new Vector2(Screen.width, Screen.height);
        // For example, a 1080x1920 screen with cellSize 200x250 gives 300x375 cells.
        newWidth = cellSize.x * phoneRes.x / defaultResolution.x;
        newHeight = cellSize.y * phoneRes.y / defaultResolution.y;
        playerCatsContent.cellSize = new Vector2(newWidth, newHeight);
    }

    private void GenerateItems() 
    {
        if (playerCats == null)
        {
            playerCats = new List<CatCollectionElement>();
        }

        // Destroys any previously generated cells before creating the new ones.
        ClearItems();
        currAvailableCats = SortItems(currAvailableCats);
        for (int i = 0; i < currAvailableCats.Count(); i++)
        {
            

            // Each cell is created from the StaticData.Prefab entry for the element tag, parented
            // under the grid, and reset to unit scale.
            CatCollectionElement item = Instantiate(StaticData.Prefab[_define.catCollectionElementTag]).GetComponent<CatCollectionElement>();
            item.transform.SetParent(playerCatsContent.transform);
            item.transform.localScale = Vector3.one;

            item.Init(currAvailableCats[i].id, CatMenu.PlayerMenuViewController.GetInstance().ShowCatDetailWindow, CollectionType.SIMPLE);
            playerCats.Add(item);
        }
    }
    private void ClearItems() 
    {
        for (int i = 0; i < playerCats.Count; i++)
        {
            Destroy(playerCats[i].gameObject);
        }
        playerCats = new List<CatCollectionElement>();
    }

    private void ShowItems() 
    {
        for (int i = 0; i < playerCats.Count; i++)
        {
            playerCats[i].Show();
        }
    }

    private List<CatInfo> SortItems(List<CatInfo> infoList) 
    {
        List<CatInfo> temp = new List<CatInfo>();

        // Unique cats come first in list order; all others follow, sorted by ascending Rarity
        // value with ties kept in order.
        temp.AddRange(currAvailableCats.Where(x => x.rarity == Rarity.UNIQUE && (x.available || (!x.available && Player.Instance.GetInfo().playerCatsList.ContainsKey(x.id)))));
        temp.AddRange(currAvailableCats.Where(x => x.rarity != Rarity.UNIQUE).OrderBy(x => x.rarity));

        return temp;
    }

    private void CheckAvailability()
    {
        // Finds the lowest levelOpen above the player's level. For a player at level 4 with cats
        // opening at 5 and 8, the label shows 5; if no cat is above the player's level, the label
        // is hidden.
        IEnumerable<CatInfo> temp = StaticData.CatParams.OrderBy(x => x.levelOpen).Where(x => x.levelOpen > Player.Instance.GetInfo().level);
        if(temp != null && temp.Count() != 0)
        {
            int reqLvl = temp.First().levelOpen;
            SetActiveNoAvailableCatsLabel(true, reqLvl);
        }
        else
        {
            SetActiveNoAvailableCatsLabel(false, 0);
        }
     }

    private void SetActiveNoAvailableCatsLabel(bool isActive, int level)
    {
        if(isActive)
        {
            notAvailableCatsLabel.SetActive(true);
            notAvailableCatsText.text = Localizator.GetTextValue(_define.notAvailableCats) + " " + level.ToString();
        }

        else
        {
            notAvailableCatsLabel.SetActive(false);
        }
    }

    private void FitCatsContent()
    {
        // Counts only active cells, since GetComponentsInChildren skips inactive objects by
        // default, so level-locked cells hidden by Show are not counted.
        int cellCount = GetComponentsInChildren<CatCollectionElement>().Count();

        // Integer division: 14 cells with rowSize 4 give 3, so the height becomes cellSize.y * 5.
        int verticalCount = cellCount/rowSize;

        Vector2 lastCnt = playerCatsContent.GetComponent<RectTransform>().sizeDelta;

        // Keeps the current width and changes only the height.
        playerCatsContent.GetComponent<RectTransform>().sizeDelta = new Vector2(lastCnt.x, cellSize.y * (verticalCount + 2));
     }
}
