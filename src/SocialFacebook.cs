/*
 * Facebook sign-in using the Facebook Unity SDK. Init starts SDK setup. Its OnInitComplete
 * callback then logs in if there is no access token, refreshes an expired token, or marks the
 * session as logged in. Login requests read and publish permissions. HandleResult is the callback
 * for both login and refresh: it clears mBusy, logs the outcome and marks the session logged in on
 * the first successful response that comes with a token.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GFramework;
using RalraLia;
using Facebook.Unity;

public class SocialFacebook : SocialBase
{
    private const string FILE_NAME = "facebook.dat";
    public SocialFacebook()
    {
    }
    override public void Init()
    {
        mBusy = true;
        FB.Init(OnInitComplete, OnHideUnity, null);
    }
    override public void Login()
    {
        mBusy = true;
        List<string> permissions = new List<string>();
        permissions.Add("public_profile");
        permissions.Add("email");
        permissions.Add("user_friends");
        permissions.Add("publish_actions");
        // Completes through HandleResult, which clears mBusy.
        FB.LogInWithPublishPermissions(permissions, HandleResult);
    }
    private void OnInitComplete()
    {
        LoadToken();
        var aToken = AccessToken.CurrentAccessToken;
        // No token means a full login, and an expired token is refreshed through the same
        // HandleResult. Otherwise the current token is used as it is.
        if(aToken == null)
        {
            Login();
        }
        else if(aToken.ExpirationTime < DateTime.Now)
        {
            mBusy = true;
            FB.Mobile.RefreshCurrentAccessToken(HandleResult);
        }
        else
        {
            mLogined = true;
            Debug.Log("Facebook login success");
        }

        string logMessage = string.Format(
            "OnInitCompleteCalled IsLoggedIn='{0}' IsInitialized='{1}'",
            FB.IsLoggedIn,
            FB.IsInitialized);
        Debug.Log(logMessage);
    }

    private void OnHideUnity(bool isGameShown)
    {
        string logMessage = string.Format(
            "Success Response: OnHideUnity Called {0}\n", isGameShown);
        Debug.Log(logMessage);
    }
    void HandleResult(IResult result)
    {
        mBusy = false;
        if (result == null)
        {
            Debug.Log("Null Response");
            return;
        }

        if (!String.IsNullOrEmpty(result.Error))
        {
            Debug.Log("Error Response:" + result.Error);
        }
        else if (result.Cancelled)
        {
            Debug.Log("Cancelled Response:" + (!String.IsNullOrEmpty(result.RawResult) ? result.RawResult : "null"));
        }
        else if (!String.IsNullOrEmpty(result.RawResult))
        {
            // The mLogined check means only the first successful response with a token saves it.
            if (!mLogined && AccessToken.CurrentAccessToken != null)
            {
                mLogined = true;
                SaveToken();
            }
            Debug.Log("Success Response:" + result.RawResult);
        }
        else
        {
            Debug.Log("Empty Response");
        }

    }
    void SaveToken()
    {
    }
    void LoadToken()
    {
    }
}
