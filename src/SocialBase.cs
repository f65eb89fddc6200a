using UnityEngine;

/// <summary>
/// Social base.Contains basic function.Like Init,login
/// </summary>
public abstract class SocialBase
{

    /// <summary>
    /// True while an SDK request is pending; mLogined is set once a token exists.
    /// </summary>
    protected bool mBusy;
    protected bool mLogined;

    abstract public void Init();
    abstract public void Login();
}
