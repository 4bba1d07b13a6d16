// Stand-in for the Naver cafe community widget plug-in (GLink). There is no community widget here:
// the calls the game makes are accepted and do nothing but log.
using UnityEngine;

public class GLink
{
    static GLink instance;

    public static GLink sharedInstance()
    {
        return instance ?? (instance = new GLink());
    }

    public void setWidgetStartPosition(bool isLeft, int heightPercentage)
    {
        Debug.Log("GLink.setWidgetStartPosition(" + isLeft + ", " + heightPercentage + ") (stand-in)");
    }

    public void executeHome()
    {
        Debug.Log("GLink.executeHome() (stand-in: no community page)");
    }
}
