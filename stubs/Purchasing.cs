// Stand-in for Unity IAP (UnityEngine.Purchasing). The scripts import the namespace and call
// none of it; the store's buttons call GameManager's reward methods once a purchase is made, and
// no store is written, so nothing can be bought here.
namespace UnityEngine.Purchasing
{
    /// <summary>Holds the namespace; the store is not part of this build.</summary>
    static class StoreNotIncluded
    {
    }
}
