/// <summary>
/// A time-limited event that works on the UNIQUE-rarity fairies in StaticData.CatParams. BeginStock
/// opens them and EndStock closes them. CheckExpiration compares the server time from
/// ConnectionManager with the end time given to the constructor.
/// </summary>
public class ChristmasStock : BaseStock
{
    public ChristmasStock(int id, long beginTime, long endTime, bool isAvailable)
    {
        ID = id;
        available = isAvailable;
        this.endTime = endTime;
    }

    public override bool CheckExpiration()
    {
        var currTime = ConnectionManager.GetTime();
        // The end time itself already counts as expired: when currTime equals endTime, the event
        // is over.
        return currTime >= endTime;
    }

    public override void BeginStock()
    {
        // the Christmas fairies are the unique ones: each can be caught once
        SetCatsAvailable(true);
    }

    public override void EndStock()
    {
        SetCatsAvailable(false);
    }

    private void SetCatsAvailable(bool isAvailable)
    {
        for (int i = 0; i < StaticData.CatParams.Count; i++)
        {
            var cat = StaticData.CatParams[i];
            if (cat.rarity == Rarity.UNIQUE)
            {
                // On begin, a fairy opens only if the player does not own its id yet. On end,
                // every unique fairy closes, owned or not.
                cat.available = isAvailable && !Player.Instance.GetInfo().playerCatsList.ContainsKey(cat.id);
                StaticData.CatParams[i] = cat;
            }
        }
    }
}
