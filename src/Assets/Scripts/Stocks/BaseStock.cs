/// <summary>
/// A time-limited event that opens its special fairies while it lasts (StockManager).
/// </summary>
public abstract class BaseStock
{
    public int ID;
    public bool available;
    protected long endTime;

    public abstract bool CheckExpiration();
    public abstract void BeginStock();
    public abstract void EndStock();
}
