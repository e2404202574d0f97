/*
 * Handles a click on the map by casting a ray from the map camera through the pointer and taking
 * the first available Catchable it hits. A cat starts the catch game, a ball adds one wool ball,
 * and money adds a random level-based sum. Data is then saved, and outside tutorial the item is
 * dropped from the centre tile's spawned list. OnItemClicked fires last.
 */
using UnityEngine;
using System;

using UnityEngine.EventSystems;
using Game;

public class ClickController : MonoBehaviour, IPointerClickHandler
{
    public Camera mapCamera;
    RaycastHit[] mInfo;
    public Action OnItemClicked;

    void Click()
    {
        Ray ray = mapCamera.ScreenPointToRay(Input.mousePosition);

        mClickPos = Input.mousePosition;

        // RaycastAll returns hits in no guaranteed order, so the item handled is the first
        // available one in the array within 500 units, not necessarily the nearest.
        mInfo = Physics.RaycastAll(ray, 500);

        for (int i = 0; i < mInfo.Length; i++)
        {

            Catchable tmpCatchable = mInfo[i].collider.GetComponent<Catchable>();
            if (tmpCatchable != null && tmpCatchable.IsAvailable())
            {
                if (tmpCatchable.itemType == SpawnItemType.CAT)
                {
                    // The cat id is stored before the state switch so the game view can read which
                    // cat is being caught.
                    StaticData.gameInfo.currentCatId = tmpCatchable.GetItemInfo().itemId;
                    CameraSceneController.GetInstance().State = GameState.GAME_VIEW;
                    tmpCatchable.Catch();
                    Analytics.LogEvent(_define.mapSelectItem, new System.Collections.Generic.Dictionary<string, object>{
                        {_define.itemTypeKey, tmpCatchable.itemType }
                    });
                }
                else
                if (tmpCatchable.itemType == SpawnItemType.BALL)
                {
                    int balls = Convert.ToInt32(Base64Xor.Decode(Player.Instance.GetInfo().playerBalls[BallType.WOOL]));
                    // Counts are stored as encoded strings, so each change decodes, converts,
                    // adjusts and re-encodes the value.
                    Player.Instance.GetInfo().playerBalls[BallType.WOOL] = Base64Xor.Encode((++balls).ToString());
                    AchievmentManager.GetInstance().AddAction(PlayerAction.FIND_BALL);
                    tmpCatchable.Catch();
                }
                else
                if (tmpCatchable.itemType == SpawnItemType.MONEY)
                {
                    // Random.Range with ints excludes the maximum. Level 4 gives Range(1, 3), so 1
                    // or 2; level 1 gives Range(1, 1), which returns 1.
                    int bonusMoney = UnityEngine.Random.Range(1, 1+Player.Instance.GetInfo().level/2);
                    int currentMoney = Convert.ToInt32(Base64Xor.Decode(Player.Instance.GetInfo().money));
                    currentMoney += bonusMoney;
                    Player.Instance.GetInfo().money = Base64Xor.Encode(currentMoney.ToString());
                    AchievmentManager.GetInstance().AddAction(PlayerAction.FIND_MONEY);
                    Map.MapViewController.GetInstance().ShowMoneyNotification("+" + bonusMoney.ToString(), mClickPos);
                    tmpCatchable.Catch();
                }

                StaticData.SaveData();
                // Entries are keyed by the centre tile's TileTms. The key check avoids a
                // KeyNotFoundException when that tile has no list.
                if (!StaticData.tutorial && StaticData.gameInfo.spawnedItemsList.ContainsKey(World.GetInstance().GetCenterTile().GetInfo().TileTms))
                    StaticData.gameInfo.spawnedItemsList[World.GetInstance().GetCenterTile().GetInfo().TileTms].Remove(tmpCatchable.GetItemInfo());
                if (OnItemClicked != null)
                    OnItemClicked();
                // At most one item is handled per click.
                break;
            }
        }
    }



    Vector3 mClickPos;
    public void OnPointerClick(PointerEventData eventData)
    {
        Click();
    }
}
