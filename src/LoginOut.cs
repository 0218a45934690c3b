/*
 * Starts the Facebook SDK and shares a game link. Awake initialises the SDK if needed and reports
 * app activation once it is ready. FacebookShare picks a title and image for the current language,
 * builds a share URL with escaped query values and passes it to FB.ShareLink. ShareCallback logs
 * the result.
 */
using System;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoginOut : MonoBehaviour
{
    public static LoginOut Instance = null;
    // Use this for initialization
    void Awake()
    {
        // Each new instance replaces Instance, with no duplicate check.
        Instance = this;
        if (FB.IsInitialized)
        {
            FB.ActivateApp();
        }
        else
        {
            // ActivateApp runs only after Init completes, because the SDK has to be initialised
            // first.
            FB.Init(() => {
                FB.ActivateApp();
            });
        }
    }
    // Use this for initialization
    void Start()
    {
    }

    static InitDelegate ba;

	public void FacebookShare()
	{
        Debug.Log("分享");
        string title = "题目";
        string des = "描述";
        string sitename = "你好";
        string imgurl = "https://share.example/doc/gameshare_oops.jpg";
        // Any language other than English gets the Chinese title and image.
        if(LocalizationManager.Instance.att_language == ELanguageType.e_en)
        {
            Debug.Log("英文");
            title = "Pocket puzzle - Matching shape";
            des = "描述";
            sitename = "你好";
            imgurl = "https://cdn.example:442/mobile_game/pocket_puzzle_en.jpg";
        }
        else
        {
            Debug.Log("中文");
            title = "口袋拼图";
            des = "描述";
            sitename = "你好";
            imgurl = "https://cdn.example:442/mobile_game/pocket_puzzle_cn.jpg";
        }
        string downloadurl = "https://play.google.com/store/apps/details?id=com.pelviro.pocket";

        Debug.Log("分享+1");
        FB.ShareLink(
	    new Uri("https://share.example/sharefb?title=" + Uri.EscapeDataString(title) + "&des=" + Uri.EscapeDataString(des) + "&downloadurl=" + Uri.EscapeDataString(downloadurl) + "&sitename=" + Uri.EscapeDataString(sitename) + "&imgurl=" + Uri.EscapeDataString(imgurl)),
	    "",
	    "",
	    null,
	    ShareCallback);
	}
    void ShareCallback(IShareResult result)
    {
        Debug.Log("ShareResult result");
        // A cancelled share is logged like an error. A success with a post id logs that id instead
        // of the success text.
        if (result.Cancelled || !String.IsNullOrEmpty(result.Error))
            Debug.Log("ShareLink Error: " + result.Error);
        else if (!String.IsNullOrEmpty(result.PostId))
            Debug.Log(result.PostId);
        else
            Debug.Log("ShareLink success!");
    }
}
