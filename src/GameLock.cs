using System.Collections.Generic;

/// <summary>
/// A lock held by owners: isLock is true while any owner holds it. Each distinct owner counts once.
/// </summary>
public class GameLock
{
    private List<object> mKeys = new List<object>();

    public bool isLock
    {
        get
        {
            return mKeys.Count > 0;
        }
    }

    public void Lock(object _onwer)
    {
        if (!mKeys.Contains(_onwer))
        {
            mKeys.Add(_onwer);
        }
    }

    public void UnLock(object _onwer)
    {
        mKeys.Remove(_onwer);
    }
}
