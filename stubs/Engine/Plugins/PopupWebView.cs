// Stand-in for the PopupWebView plug-in (an in-app web view). No page is shown: the address asked for is
// recorded in lastUrl (and logged).
using UnityEngine;

public static class PopupWebView
{
    public static string lastUrl;

    public static void FullWebView(string url)
    {
        lastUrl = url;
        Debug.Log("PopupWebView.FullWebView(" + url + ") (stand-in)");
    }
}
