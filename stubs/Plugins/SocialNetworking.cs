// Stand-in for FacebookBinding, TwitterBinding and SocialNetworkingManager of the Prime31
// SocialNetworking plug-in. Nothing reaches a network: a login always succeeds, every post and
// request is printed, and the matching success event is raised in the next Update, as the
// plug-in's answer would arrive.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FacebookBinding
{
    /// <summary>
    /// One post sent to Facebook; fields the call did not give stay null.
    /// </summary>
    public class Post
    {
        public string Message;
        public string ImagePath;
        public string Link;
        public string LinkName;
        public string Caption;
    }

    private static bool _loggedIn;

    public static void init(string appId)
    {
        Debug.Log("FacebookBinding.init: " + appId);
    }

    public static bool isLoggedIn()
    {
        return _loggedIn;
    }

    /// <summary>
    /// The user logs in; facebookLogin follows in the next Update.
    /// </summary>
    public static void login()
    {
        Debug.Log("FacebookBinding.login");
        PluginCallbacks.Post(delegate
        {
            _loggedIn = true;
            SocialNetworkingManager.RaiseFacebookLogin();
        });
    }

    public static void postMessage(string message)
    {
        Post post = new Post();
        post.Message = message;
        Send(post);
    }

    public static void postImage(string pathToImage, string caption)
    {
        Post post = new Post();
        post.ImagePath = pathToImage;
        post.Message = caption;
        Send(post);
    }

    /// <summary>
    /// The user posts from the dialog as it is filled in.
    /// </summary>
    public static void showPostMessageDialogWithOptions(string link, string linkName, string linkToImage, string caption)
    {
        Post post = new Post();
        post.Link = link;
        post.LinkName = linkName;
        post.ImagePath = linkToImage;
        post.Caption = caption;
        Send(post);
    }

    private static void Send(Post post)
    {
        Debug.Log(string.Format("Facebook post: message \"{0}\", image {1}, link {2} ({3}), caption \"{4}\"",
            post.Message, post.ImagePath, post.Link, post.LinkName, post.Caption));
        PluginCallbacks.Post(SocialNetworkingManager.RaiseFacebookPost);
    }
}

public class TwitterBinding
{
    private static bool _loggedIn;

    public static void init(string consumerKey, string consumerSecret)
    {
        Debug.Log("TwitterBinding.init: " + consumerKey);
    }

    public static bool isLoggedIn()
    {
        return _loggedIn;
    }

    /// <summary>
    /// The user logs in through the dialog; twitterLogin follows in the next Update.
    /// </summary>
    public static void showOauthLoginDialog()
    {
        Debug.Log("TwitterBinding.showOauthLoginDialog");
        PluginCallbacks.Post(delegate
        {
            _loggedIn = true;
            SocialNetworkingManager.RaiseTwitterLogin();
        });
    }

    public static void postStatusUpdate(string status)
    {
        Send(status, null);
    }

    public static void postStatusUpdate(string status, string pathToImage)
    {
        Send(status, pathToImage);
    }

    /// <summary>
    /// twitterRequestDidFinishEvent follows in the next Update, with the request's parameters as
    /// the answer.
    /// </summary>
    public static void performRequest(string methodType, string path, Dictionary<string, string> parameters)
    {
        Hashtable answer = new Hashtable();
        string text = string.Empty;
        if (parameters != null)
        {
            foreach (KeyValuePair<string, string> pair in parameters)
            {
                answer[pair.Key] = pair.Value;
                text += " " + pair.Key + "=" + pair.Value;
            }
        }
        Debug.Log("Twitter request: " + methodType + " " + path + text);
        PluginCallbacks.Post(delegate { SocialNetworkingManager.RaiseTwitterRequestDidFinish(answer); });
    }

    private static void Send(string status, string pathToImage)
    {
        Debug.Log(string.Format("Twitter status: \"{0}\", image {1}", status, pathToImage));
        PluginCallbacks.Post(SocialNetworkingManager.RaiseTwitterPost);
    }
}

public class SocialNetworkingManager : MonoBehaviour
{
    public static event Action facebookLogin;
    public static event Action facebookPost;
    public static event Action<string> facebookPostFailed;
    public static event Action<object> facebookReceivedCustomRequest;
    public static event Action<string> facebookCustomRequestFailed;

    public static event Action twitterLogin;
    public static event Action twitterPost;
    public static event Action<string> twitterPostFailed;
    public static event Action<object> twitterRequestDidFinishEvent;
    public static event Action<string> twitterRequestDidFailEvent;

    internal static void RaiseFacebookLogin()
    {
        if (facebookLogin != null)
        {
            facebookLogin();
        }
    }

    internal static void RaiseFacebookPost()
    {
        if (facebookPost != null)
        {
            facebookPost();
        }
    }

    internal static void RaiseTwitterLogin()
    {
        if (twitterLogin != null)
        {
            twitterLogin();
        }
    }

    internal static void RaiseTwitterPost()
    {
        if (twitterPost != null)
        {
            twitterPost();
        }
    }

    internal static void RaiseTwitterRequestDidFinish(object response)
    {
        if (twitterRequestDidFinishEvent != null)
        {
            twitterRequestDidFinishEvent(response);
        }
    }
}
