/*
 * Builds the list of cats the player can add to the PvP team. Init filters the static cat data
 * down to owned cats that are not already in the team. It then rebuilds the list elements from a
 * prefab, wires each one to BattleController.AddSelectedCatToTeam, and shows them. When the panel
 * is enabled, the content height is recomputed from the element count and the row size.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ChooseTeamPanel : MonoBehaviour
{
    public Vector2 cellSize;
    public int rowSize;

    [SerializeField]
    private GridLayoutGroup playerCatsContent;

    private List<CatCollectionElement> playerCats;

    private List<CatInfo> currAvailableCats;

    public void Init()
    {
        // A cat is kept when its id is in playerCatsList (owned) and it is not already in pvpTeam.
        currAvailableCats = StaticData.CatParams
            .Where(x => Player.Instance.GetInfo().playerCatsList.ContainsKey(x.id) && !Player.Instance.GetInfo().pvpTeam.Contains(x))
            .ToList();

        GenerateItems();
        ShowItems();
    }

    void OnEnable()
    {
        FitCatsContent();
    }

    private void GenerateItems()
    {
        if (playerCats == null)
        {
            playerCats = new List<CatCollectionElement>();
        }

        // Existing elements are destroyed before rebuilding, so repeated Init calls do not leave
        // duplicate cats in the grid.
        ClearItems();

        currAvailableCats = SortItems(currAvailableCats);

        for (int i = 0; i < currAvailableCats.Count(); i++)
        {
            var catElement = Instantiate(StaticData.Prefab[_define.catCollectionElementTag]).GetComponent<CatCollectionElement>();
            // Each element is parented under the grid layout, and its local scale is then reset to
            // one.
            catElement.transform.SetParent(playerCatsContent.transform);
            catElement.transform.localScale = Vector3.one;
            
            // Clicking an element passes its cat id to BattleController's team-selection method;
            // BATTLE selects the element's battle-list behaviour.
            catElement.Init(currAvailableCats[i].id, BattleController.GetInstance().AddSelectedCatToTeam, CollectionType.BATTLE);
            playerCats.Add(catElement);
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
        /* Сортировка кошек в соответствии с ценностью  */
        var sortInfoList = new List<CatInfo>();
        // UNIQUE cats come first, kept when available or owned. All other cats follow only when
        // available, ordered by ascending rarity.
        sortInfoList.AddRange(currAvailableCats.Where(x => x.rarity == Rarity.UNIQUE && (x.available || (!x.available && Player.Instance.GetInfo().playerCatsList.ContainsKey(x.id)))));
        sortInfoList.AddRange(currAvailableCats.Where(x => x.rarity != Rarity.UNIQUE && x.available).OrderBy(x => x.rarity));
        return sortInfoList;
    }

    private void FitCatsContent()
    {
        // Integer division: for example, 10 elements with rowSize 4 give rowCount 2, so the height
        // becomes cellSize.y * 4 with two padding rows. rowSize must be non-zero.
        var rowCount = GetComponentsInChildren<CatCollectionElement>().Count() / rowSize;
        var sizeDelta = playerCatsContent.GetComponent<RectTransform>().sizeDelta;

        playerCatsContent.GetComponent<RectTransform>().sizeDelta = new Vector2(sizeDelta.x, cellSize.y * (rowCount + 2));
    }
}
