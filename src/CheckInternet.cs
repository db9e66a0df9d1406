using UnityEngine;

public static class CheckInternet
{
    /// <summary>
    /// True when the device has any network (mobile data or Wi-Fi).
    /// </summary>
    public static bool getInternetConnect()
    {
        return Application.internetReachability != NetworkReachability.NotReachable;
    }
}
