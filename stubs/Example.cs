// Plain stand-in for the ad SDK's Example script: the ad service is not rebuilt, so no ad is shown.
// Each full-screen request is counted and logged.
using UnityEngine;

public class Example : MonoBehaviour
{
    public int fullScreenRequests;

    public void ShowFullScreenVideoAd()
    {
        fullScreenRequests++;
        Debug.Log("Example: full-screen ad " + fullScreenRequests + " requested; none is shown");
    }
}
