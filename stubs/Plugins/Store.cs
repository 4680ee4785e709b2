// Stand-in for the app stores (App Store, Android billing, Ouya store): every purchase answers unpaid unless a test sets Pays.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class StoreService
{
    /// <summary>Whether a purchase is paid. False unless a test's own call sets it.</summary>
    public static bool Pays;

    /// <summary>Every request as "buy &lt;id&gt;" or "restore &lt;id&gt;", for tests.</summary>
    public static readonly List<string> Requests = new List<string>();

    // Products paid for in this process; a restore finds only these.
    private static readonly HashSet<string> s_pBought = new HashSet<string>();
    // Answers wait for the next Tick, as a store answers later.
    private static readonly List<Action> s_pPending = new List<Action>();

    public static void Buy(string sProductID, Action<bool> pAnswer)
    {
        bool bPaid = Pays;
        if (bPaid)
        {
            s_pBought.Add(sProductID);
        }
        Requests.Add("buy " + sProductID);
        Debug.Log("[store] buy " + sProductID + ": " + (bPaid ? "paid" : "unpaid"));
        s_pPending.Add(() => pAnswer(bPaid));
    }

    public static void Restore(string sProductID, Action<bool> pAnswer)
    {
        bool bOwned = s_pBought.Contains(sProductID);
        Requests.Add("restore " + sProductID);
        Debug.Log("[store] restore " + sProductID + ": " + (bOwned ? "restored" : "not bought"));
        s_pPending.Add(() => pAnswer(bOwned));
    }

    /// <summary>Delivers the answers to the requests made so far.</summary>
    public static void Tick()
    {
        if (s_pPending.Count == 0)
        {
            return;
        }
        Action[] pAnswers = s_pPending.ToArray();
        s_pPending.Clear();
        foreach (Action pAnswer in pAnswers)
        {
            pAnswer();
        }
    }
}
