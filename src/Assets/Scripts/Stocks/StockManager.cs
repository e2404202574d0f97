/*
 * A singleton MonoBehaviour that holds stocks keyed by id. Init registers them, and CheckStocks
 * begins each one flagged available.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class StockManager : MonoBehaviour
{
    private static StockManager _instance;
    public readonly Dictionary<int, BaseStock> StockList = new Dictionary<int, BaseStock>();

    /// <summary>
    /// The first instance wins, and any later copy destroys its whole GameObject.
    /// </summary>
    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Returns null until some instance has run Awake.
    /// </summary>
    public static StockManager GetInstance()
    {
        return _instance;
    }

    /// <summary>
    /// Calling Init twice throws, because Dictionary.Add rejects the existing keys 1 and 2.
    /// </summary>
    public void Init()
    {
        // Both stocks are created unavailable with zero times, so the CheckStocks call below
        // begins neither of them.
        StockList.Add(1, new HalloweenStock(1, 0, 0, false));
        StockList.Add(2, new ChristmasStock(2, 0, 0, false));

        CheckStocks();
    }

    public void CheckStocks()
    {
        // Iterating a copy keeps the loop valid even if a BeginStock call changes StockList.
        var tmp = StockList.Values.ToArray();
        for (int i = 0; i < tmp.Length; i++)
        {
            if (tmp[i].available)
            {
                tmp[i].BeginStock();
            }
        }
    }     
}
