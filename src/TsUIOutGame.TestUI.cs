/*
 * A test-screen behaviour with empty login and permission hooks, handlers that log login results,
 * and coroutines that load an image from a URL into profileImage.
 */
using System;
using System.Collections;
using UnityEngine;


public class TsUIOutGameTestUI : MonoBehaviour
{
    [SerializeField]
    private UITexture profileImage;
    
    public void GrantPermissions()
    {
    }

    public void LogInFacebook()
    {
    }

    public void LogInGuest()
    {
    }

    public void LogInBBM()
    {
    }

    public void LogOut()
    {
    }

    private void OnLogInPP(string userName, string pictureUrl, string accessTokens)
    {
        Debug.LogFormat("#membership OnLogInPP userName({0}), pictureUrl({1}), accessToken({2}) ", userName, pictureUrl, accessTokens);
    }

    private void EventHandlerLogIn(bool isSuccess, user.userLoginRetDataInfo logInRetDataInfo)
    {
        if (isSuccess)
        {
            Debug.LogFormat("#membership login succeeded! {0} ", logInRetDataInfo.User.ToString());
        }
        else
        {
            Debug.LogFormat("#membership login failed !");
        }
    }

    private IEnumerator LoadUrlImage(string url)
    {
        // Yielding the WWW object resumes the coroutine once the download finishes, and then its
        // texture is assigned.
        WWW www = new WWW(url);
        yield return www;
        profileImage.mainTexture = www.texture;
    }

    private IEnumerator LoadUrlImageImpl(string url, System.Action onComplete)
    {
        Debug.LogFormat("#membership Trying to load url image {0}\n", url);

        // ImageCache is polled once per frame until isDone, and the using block disposes it after
        // the texture is assigned.
        using (ImageCache image = new ImageCache(url, false))
        {
            while (!image.isDone)
            {
                yield return null;
            }
            profileImage.mainTexture = image.texture;
        }
    }
    
    void OnCompleteLoad()
    {
    }
}
