// Stand-in for the app store's billing service: a purchase answers unpaid. Only a test's own call
// to SetPaid makes it answer paid; restore reports what was bought and paid in this run.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Billing
{
    static bool paid;
    static readonly List<string> bought = new List<string>();

    public static void SetPaid(bool value) { paid = value; }

    public static void Purchase(string productId, Action<string, bool> onResult)
    {
        Debug.Log("Store: " + productId + (paid ? " paid" : " not paid"));
        if (paid) bought.Add(productId);
        onResult(productId, paid);
    }

    public static void Restore(Action<string> onRestored)
    {
        foreach (string productId in bought.ToArray()) onRestored(productId);
    }

    internal static void Reset() { paid = false; bought.Clear(); }
}
