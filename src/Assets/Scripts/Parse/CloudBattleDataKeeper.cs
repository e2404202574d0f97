/*
 * Reads and writes player rows of the Parse class UserInfoOnline to support player-versus-player
 * matching. Init must succeed before any query runs. The first UpdatePlayerInfo call creates the
 * player's row and keeps its object id in tokenId, so later calls update that same row.
 * GetEnemyInfo fetches candidates whose team force lies in a range and hands the pending task to a
 * callback. ChooseEnemyForPlayer turns that task's rows into a PlayerInfo, rebuilding the enemy's
 * team from StaticData.CatParams.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System.Threading.Tasks;
using Parse;

public class CloudBattleDataKeeper {
    
    /// <summary>
    /// Configures the Parse client, taking the server from the PARSE_SERVER_URL environment
    /// variable when it is set. Returns false, after logging, only when initialization throws
    /// InvalidOperationException.
    /// </summary>
    public static bool Init()
    {
        try
        {
            ParseClient.Initialize(new ParseClient.Configuration
            {
                WindowsKey = "YOUR_WINDOWS_KEY",
                ApplicationId = "YOUR_APPLICATION_ID",
                Server = Environment.GetEnvironmentVariable("PARSE_SERVER_URL") ?? "http://203.0.113.10:1337/parse/"
            });
            Debug.Log("Initialized");
            return true;
        }
        catch (InvalidOperationException ex)
        {
            Debug.Log(ex.Message);
            return false;
        }
    }

    /// <summary>
    /// Both bounds are inclusive, so lowBorder 100 and highBorder 150 match team force 100 and 150.
    /// The callback runs at once with the still-running FindAsync task, so it must wait on or
    /// continue that task to get the rows.
    /// </summary>
    public static void GetEnemyInfo(int lowBorder, int highBorder, Action<Task<IEnumerable<ParseObject>>> callback)
    {
        var query = ParseObject.GetQuery("UserInfoOnline");
        query = query.WhereGreaterThanOrEqualTo("teamforce",  lowBorder);
        query = query.WhereLessThanOrEqualTo("teamforce", highBorder);
        query = query.WhereNotEqualTo("name", Player.Instance.GetInfo().name);
        Task<IEnumerable<ParseObject>> results = query.FindAsync();
        callback(results);
    }

    /// <summary>
    /// Returns null for null or empty results. Random.Range with int arguments excludes the upper
    /// bound, so five rows give an index from 0 to 4.
    /// </summary>
    public static PlayerInfo ChooseEnemyForPlayer(IEnumerable<ParseObject> results)
    {
        if (results == null || results.Count() == 0)
        {
            return null;
        }

        var enemy = results.ElementAt(UnityEngine.Random.Range(0, results.Count()));
        
        PlayerInfo info = new PlayerInfo();

        info.name = enemy.Get<string>("name");
        info.sex = (PlayerSex)enemy.Get<int>("sex");

        // teamlist holds cat ids. Each id maps to the first CatParams entry with that id, and
        // First throws if an id has no entry.
        var tmpData = DataParser.ReadIntMass(enemy.Get<string>("teamlist")).ToList();
        for (int i = 0; i < tmpData.Count; i++)
        {
            info.pvpTeam.Add(StaticData.CatParams.Where(x => x.id == tmpData[i]).First());
        }
        // The chosen opponent's name is kept in game info so it stays available after this
        // returns.
        StaticData.gameInfo.lastEnemyName = info.name;
        return info;
    }

    public static void UpdatePlayerInfo()
    {
        ParseObject playerRowObject = new ParseObject("UserInfoOnline");

        // An empty tokenId means this player has no cloud row yet. Otherwise it is the row's
        // object id, and only team force and team list are refreshed.
        if (!Player.Instance.GetInfo().tokenId.Equals(string.Empty))
        {
            var query = ParseObject.GetQuery("UserInfoOnline");
            List<int> tmpData = new List<int>();
            for (int i = 0; i < Player.Instance.GetInfo().pvpTeam.Count; i++)
            {
                tmpData.Add(Player.Instance.GetInfo().pvpTeam[i].id);
            }
            try
            {
                query.GetAsync(Player.Instance.GetInfo().tokenId).ContinueWith(t =>
                {                  
                    playerRowObject = t.Result;
                    // Team force is the sum of strength over the PvP team, which is the same field
                    // GetEnemyInfo filters on.
                    playerRowObject["teamforce"] = Player.Instance.GetInfo().pvpTeam.Sum(x => x.strength);
                    playerRowObject["teamlist"] = DataParser.WriteIntMass(tmpData.ToArray());
                    playerRowObject.SaveAsync();
                });
            }catch (Exception)
            {
            }
        }else
        {
            try
            {
                playerRowObject["name"] = Player.Instance.GetInfo().name;
                playerRowObject["sex"] = (int)Player.Instance.GetInfo().sex;
                playerRowObject["teamforce"] = Player.Instance.GetInfo().pvpTeam.Sum(x => x.strength);

                List<int> tmpData = new List<int>();
                for (int i = 0; i < Player.Instance.GetInfo().pvpTeam.Count; i++)
                {
                    tmpData.Add(Player.Instance.GetInfo().pvpTeam[i].id);
                }

                playerRowObject["teamlist"] = DataParser.WriteIntMass(tmpData.ToArray());
                // Only a successful save stores the new ObjectId in tokenId, so after a failed
                // save the next call takes this create branch again. On failure only the first
                // inner exception's message and code are logged.
                playerRowObject.SaveAsync().ContinueWith(t =>
                {
                    if (t.IsFaulted)
                    {
                        Debug.Log("Failed");
                        foreach (var e in t.Exception.InnerExceptions)
                        {
                            ParseException parseException = (ParseException)e;
                            Debug.Log(parseException.Message);
                            Debug.Log(parseException.Code);
                            break;
                        }
                    }
                    else
                    {
                        Player.Instance.GetInfo().tokenId = playerRowObject.ObjectId;
                    }
                });
            } catch (InvalidOperationException ex)
            {
                Debug.Log(ex.Message);
            }
           
        }
    }

    /// <summary>
    /// Counts rows whose name equals the argument exactly. As with GetEnemyInfo, the callback
    /// receives the pending task, and a result of 0 means no row uses the name.
    /// </summary>
    public static void CheckAvailableName(string name, Action<Task<int>> callback)
    {
        var query = ParseObject.GetQuery("UserInfoOnline").WhereEqualTo("name", name);
        var count = query.CountAsync();
        callback(count);
    }
}
