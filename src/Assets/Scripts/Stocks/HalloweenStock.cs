/*
 * A stock that counts as expired once the time from ConnectionManager reaches endTime. Starting it
 * refreshes the availability of a fixed range of cat entries in StaticData, based on which cats
 * the player already owns.
 */
using System.Linq;

public class HalloweenStock : BaseStock
{
    public HalloweenStock(int id, long beginTime, long endTime, bool isAvailable)
    {
        ID = id;
        available = isAvailable;
        this.endTime = endTime;
    }

    /// <summary>
    /// With endTime 0, as StockManager creates it, any non-negative time counts as expired.
    /// </summary>
    public override bool CheckExpiration()
    {
        var currTime = ConnectionManager.GetTime();
        return currTime >= endTime;
    }

    public override void BeginStock()
    {
        // Covers ids 65 through 69, and First throws if an id is missing from CatParams.
        for (int i = 65; i < 70; i++)
        {
            var cat = StaticData.CatParams.Where(x => x.id == i).First();
            if (Player.Instance.GetInfo().playerCatsList.ContainsKey(cat.id))
            {
                cat.available = false;
            }
            else
            {
                cat.available = true;
            }
            // Writes the entry back at position id - 1, so id 65 goes to index 64.
            StaticData.CatParams[i - 1] = cat;
        }
    }

    public override void EndStock()
    {
        
    }
}
