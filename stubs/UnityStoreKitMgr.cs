// Stand-in for the store's rating prompt (UnityStoreKitMgr), a store service that is not rebuilt:
// it logs the request.
using UnityEngine;

public class UnityStoreKitMgr
{
    public static readonly UnityStoreKitMgr Instance = new UnityStoreKitMgr();

    public void ShowFreeAlert() { Debug.Log("[Store] rating prompt requested"); }
}
