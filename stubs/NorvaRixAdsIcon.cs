// Stand-in for the maker's cross-promotion icon: it only logs that it was shown.
using UnityEngine;

public static class NorvaRixAdsIcon
{
    public static void Show() { Debug.Log("NorvaRixAdsIcon shown"); }
}
