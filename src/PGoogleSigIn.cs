/*
 * Runs Google sign-in and reports the outcome to a callback on Unity's main thread. In_Login sets
 * up the sign-in configuration, checks connectivity and starts the sign-in task. The task
 * continuation only fills the shared mResult and raises the volatile mHasResult flag. Update,
 * enabled for the wait, then hands mResult to the stored callback and records a successful login
 * in PlayerPrefs. In_LogOut clears both the in-memory flag and the stored one.
 */
using System;
using Google;
using UnityEngine;
using System.Threading.Tasks;

public class PGoogleSigIn : MonoBehaviour
{
    System.Action<PResult> mOnFinish;

    public string snsKey = "";
    //google token id
    public string idToken = "";
    public string email = "";
    PResult mResult = new PResult();
    /// <summary>
    /// Written by the sign-in continuation and read by Update, so it is volatile.
    /// </summary>
    volatile bool mHasResult = false;

    //google plus login 결과
    public bool m_isLogin = false;

    public static PGoogleSigIn ins { get; private set; }

    static GoogleSignInConfiguration mConfiguration;

    const string KeyWasGoogleLogin = "wasLogin";
    const string ValueYes = "yes";
    const string ValueNo = "no";

    public static void Ready()
    {
        // Only the first call creates the object, and it survives scene loads.
        if (ins == null)
        {
            var go = new GameObject("PGoogleSigin");
            ins = go.AddComponent<PGoogleSigIn>();
            DontDestroyOnLoad(go);
        }
    }

    public bool isLogin
    {
        get { return m_isLogin; }
    }

    public void In_Login(System.Action<PResult> _onFinish)
    {
        // Already signed in: reports success straight away and synchronously, without calling
        // Google or going through Update.
        if (m_isLogin)
        {
            PResult rs = new PResult();
            rs.SetSuccess();
            _onFinish(rs);
            return;
        }

        mHasResult = false;
        mOnFinish = _onFinish;
        // Turns on Update so it can pick up the result. Update turns itself off again after
        // delivering it.
        enabled = true;

        mConfiguration = new GoogleSignInConfiguration()
        {
            RequestEmail = true,
            WebClientId = "YOUR_WEB_CLIENT_ID.apps.googleusercontent.com",
            RequestIdToken = true
        };

        GoogleSignIn.Configuration = mConfiguration;

        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            // No network: the failure goes through the same Update path as a Google result, so the
            // callback still fires on a later frame.
            mHasResult = true;
            mResult.SetFail(ResultType.InternetNotReady, Msg.Server_CheckConnection);
            return;
        }

        // ExecuteSynchronously runs the continuation on whatever thread completes the task, which
        // may not be Unity's main thread.
        GoogleSignIn.DefaultInstance.SignIn().ContinueWith(OnAuthenticationFinishedSync, TaskContinuationOptions.ExecuteSynchronously);
    }

    bool WasLogin()
    {
        return PlayerPrefs.GetString(KeyWasGoogleLogin, ValueNo) == ValueYes;
    }

    void SetWasLogin()
    {
        PlayerPrefs.SetString(KeyWasGoogleLogin, ValueYes);
    }

    public void ClearWasLogin()
    {
        PlayerPrefs.SetString(KeyWasGoogleLogin, ValueNo);
    }

    void Update()
    {
        // Clears the flag and disables the component before the callback, so each result is
        // delivered exactly once.
        if (mHasResult)
        {
            mHasResult = false;
            enabled = false;

            if (mResult.isSuccess)
            {
                SetWasLogin();
            }

            if (mOnFinish != null)
            {
                mOnFinish(mResult);
            }
        }
    }

    internal void OnAuthenticationFinishedSync(Task<GoogleSignInUser> task)
    {
        if (task.IsFaulted)
        {
            // Puts the exception message into the failure text when there is one, and the
            // unknown-error message otherwise.
            if (task.Exception != null && string.IsNullOrEmpty(task.Exception.Message) == false)
            {
                mResult.SetFail(ResultType.Google, string.Format(Msg.Server_Err_GoogleSiginCancel2, task.Exception.Message));
            }
            else
            {
                mResult.SetFail(ResultType.Google, string.Format(Msg.Server_Err_GoogleSiginCancel2, Msg.Err_Unknown));
            }

            mHasResult = true;
            return;
        }

        if (task.IsCanceled)
        {
            mResult.SetFail(ResultType.Google, Msg.Server_Err_GoogleSiginCancel);
            mHasResult = true;
            return;
        }

        // Success: keeps the token, user id and email for later reads, and passes the token along
        // with the result.
        m_isLogin = true;

        idToken = task.Result.IdToken;
        snsKey = task.Result.UserId;
        email = task.Result.Email;

        mResult.SetSuccess(task.Result.IdToken);
        mHasResult = true;
    }

    public static void longLog(string str)
    {
        var maxLength = 1000;
        if (str.Length > maxLength)
        {
            longLog(str.Substring(maxLength));
        }
    }

    /// <summary>
    /// Resets the login flag and the stored PlayerPrefs value, then signs out of Google.
    /// </summary>
    internal void In_LogOut()
    {
        m_isLogin = false;
        ClearWasLogin();
        Google.GoogleSignIn.DefaultInstance.SignOut();
    }
}
