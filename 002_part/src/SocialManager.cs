/*
 * Routes Facebook and Twitter actions through the plugin bindings and reports each result through
 * two parameterless events. Every request method first stores its arguments in shared fields. If
 * the service is logged in, it runs the matching handler at once; if not, it subscribes that
 * handler to the login event and starts login, and the handler removes itself after posting.
 * Initialize must run before the Twitter calls and FacebookPostImage, or they throw. It
 * initializes the bindings once and attaches the plugin result handlers once, each guarded by its
 * own flag. Success callbacks show the stored thanks message, if there is one, before raising
 * SuccesEvent; failures raise FailEvent without the error text.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Every member other than ShowLoginInDebug is private, so callers outside reach this component
/// through SocialManagerWrapper.
/// </summary>
public sealed class SocialManager : MonoBehaviour
{
    /// <summary>
    /// As a nested class it can use the private events and methods, and each member only forwards
    /// to the instance given to the constructor, adding no checks of its own.
    /// </summary>
    public class SocialManagerWrapper
    {
        /// <summary>
        /// Set once by the constructor; if it is null, every forwarded call or event subscription
        /// throws NullReferenceException.
        /// </summary>
        private SocialManager _socialManagerInstance;

        public SocialManagerWrapper(SocialManager socialManager)
        {
            _socialManagerInstance = socialManager;
        }

        /// <summary>
        /// Adding or removing a handler here changes the private event on the wrapped instance, so
        /// all wrappers around one instance share the same subscribers.
        /// </summary>
        public event SocialManagerEventHandler FailEvent
        {
            add { _socialManagerInstance.FailEvent += value; }
            remove { _socialManagerInstance.FailEvent -= value; }
        }

        public event SocialManagerEventHandler SuccesEvent
        {
            add { _socialManagerInstance.SuccesEvent += value; }
            remove { _socialManagerInstance.SuccesEvent -= value; }
        }

        public void Initialize(string facebookAppId, string twitterPublicKey, string twitterSecretKey)
        {
            _socialManagerInstance.Initialize(facebookAppId, twitterPublicKey, twitterSecretKey);
        }

        public void FacebookPostImage(string someText, string imageName, string thanksMessage)
        {
            _socialManagerInstance.FacebookPostImage(someText, imageName, thanksMessage);
        }

        public void FacebookPostText(string someText, string thanksMessage)
        {
            _socialManagerInstance.FacebookPostText(someText, thanksMessage);
        }

		public void FaceBookLikeButtonPush(string lang)
		{
			_socialManagerInstance.FaceBookLikeButtonPush(lang);
		}

        public void TwitterSendFollowUsRequest(string thanksMessage)
        {
            _socialManagerInstance.TwitterSendFollowUsRequest(thanksMessage);
        }

        public void TwitterPostMessage(string someText, string thanksMessage)
        {
            _socialManagerInstance.TwitterPostMessage(someText, thanksMessage);
        }

        public void TwitterPostImage(string someText, string imageName, string thanksMessage)
        {
            _socialManagerInstance.TwitterPostImage(someText, imageName, thanksMessage);
        }

		public void FacebookPostMessageWithImageLinkAndMessage(string link, string linkName, string linkToImage, string caption)
		{
			_socialManagerInstance.FacebookPostMessageWithImageLinkAndMessage(link, linkName, linkToImage, caption);
		}
    }

    /// <summary>
    /// Set by Initialize and cleared by Sleep, so the plugin result handlers are attached at most
    /// once between those calls; a second Initialize does not make each alert appear twice.
    /// </summary>
    private bool _eventIsSet;

    /// <summary>
    /// Only the first Initialize reaches the bindings: a later call with other keys skips the init
    /// block and keeps whatever the bindings were first given.
    /// </summary>
    private bool _initIsDone;

    /// <summary>
    /// These fields carry a request's arguments to the handler that runs after login; each new
    /// request overwrites them, so a handler reads the values stored last.
    /// </summary>
    private string _imageName = string.Empty;
    private string _someText = string.Empty;
    private string _pathToImage = string.Empty;
    private string _caption = string.Empty;
    private string _link = string.Empty;
    private string _linkName = string.Empty;

    /// <summary>
    /// Read by ShowSuccessDialog on every success callback, whichever request produced it; empty
    /// means no alert.
    /// </summary>
    private string _thanksMessage = string.Empty;

	/// <summary>
	/// Stays at the default until FaceBookLikeButtonPush stores a language.
	/// </summary>
	private string _currentLang = "en";

    public delegate void SocialManagerEventHandler();

    private event SocialManagerEventHandler FailEvent;

    private event SocialManagerEventHandler SuccesEvent;

    /// <summary>
    /// The two guarded blocks are independent, so after Sleep a new Initialize reattaches the
    /// handlers without initializing the bindings again.
    /// </summary>
    private void Initialize(string facebookAppId, string twitterPublicKey, string twitterSecretKey)
    {
        if (!_initIsDone)
        {
            FacebookBinding.init(facebookAppId);
            TwitterBinding.init(twitterPublicKey, twitterSecretKey);
            _initIsDone = true;
        }

        if (!_eventIsSet)
        {
            // Post results go to StartSuccessEvent, while custom request results go to
            // StartSuccessCustomRequestEvent because those callbacks carry an object argument;
            // every failure goes to StartFailEvent.
            SocialNetworkingManager.facebookPost += StartSuccessEvent;
            SocialNetworkingManager.facebookPostFailed += StartFailEvent;
            SocialNetworkingManager.facebookReceivedCustomRequest += StartSuccessCustomRequestEvent;
            SocialNetworkingManager.facebookCustomRequestFailed += StartFailEvent;
            SocialNetworkingManager.twitterPost += StartSuccessEvent;
            SocialNetworkingManager.twitterPostFailed += StartFailEvent;
            SocialNetworkingManager.twitterRequestDidFinishEvent += StartSuccessCustomRequestEvent;
            SocialNetworkingManager.twitterRequestDidFailEvent += StartFailEvent;
            _eventIsSet = true;
        }
    }

    private void FacebookPostImage(string someText, string imageName, string thanksMessage)
    {
        if (!_initIsDone)
            throw new Exception("Social manager is not initialized! Call Initialize method first!");

        _someText = someText;
        _imageName = imageName;
        _thanksMessage = thanksMessage;
        // The file path is fixed here: with imageName "shot.png" it becomes persistentDataPath
        // followed by "/shot.png". The Twitter image path is built only when the post runs.
        _pathToImage = Application.persistentDataPath + "/" + _imageName;

        if (!FacebookBinding.isLoggedIn())
        {
            // The post handler waits for login and then removes itself, so it runs once.
            SocialNetworkingManager.facebookLogin += PostScreenshotToFacebook;
            FacebookBinding.login();
        }
        else
        {
            // When already logged in, the handler runs directly; its unsubscribe finds nothing.
            this.PostScreenshotToFacebook();
        }
    }

    private void FacebookPostText(string someText, string thanksMessage)
    {
        _someText = someText;
        _thanksMessage = thanksMessage;

        if (!FacebookBinding.isLoggedIn())
        {
            SocialNetworkingManager.facebookLogin += PostTextToFacebook;
            FacebookBinding.login();
        }
        else
        {
            this.PostTextToFacebook();
        }
    }

    /// <summary>
    /// Runs either directly or as a facebookLogin handler; the removal keeps later logins from
    /// posting the same text again.
    /// </summary>
    private void PostTextToFacebook()
    {
        FacebookBinding.postMessage(_someText);
        SocialNetworkingManager.facebookLogin -= PostTextToFacebook;
    }

    private void PostScreenshotToFacebook()
    {
        FacebookBinding.postImage(_pathToImage, _someText);
        SocialNetworkingManager.facebookLogin -= PostScreenshotToFacebook;
    }

	/// <summary>
	/// The stored language is read by LikeThisFacebook only, whether that runs now or after login.
	/// </summary>
	private void FaceBookLikeButtonPush(string lang)
    {
		_currentLang = lang;

        if (!FacebookBinding.isLoggedIn())
        {
            SocialNetworkingManager.facebookLogin += LikeThisFacebook;
            FacebookBinding.login();
        }
        else
        {
            this.LikeThisFacebook();
        }
    }
	
    private void LikeThisFacebook()
    {
		// With lang "de" the query ends in lang=de; the value is inserted as stored.
		string url = string.Format("http://www.studio.example/userpages/facebook_like.php?lang={0}", _currentLang);
		EtceteraBinding.showWebPage("Like us!", url, false);
        SocialNetworkingManager.facebookLogin -= LikeThisFacebook;
    }

	/// <summary>
	/// Instead of posting directly, this opens the plugin's post dialog filled with a link, a link
	/// name, an image link and a caption.
	/// </summary>
	private void FacebookPostMessageWithImageLinkAndMessage(string link, string linkName, string linkToImage, string caption){

		_link = link;
		_linkName = linkName;
		// Here _pathToImage holds the image link exactly as given, not a persistentDataPath file.
		// No thanks message comes with this post, so its success shows no alert.
		_thanksMessage = string.Empty;
		_pathToImage = linkToImage;
		_caption = caption;

        if (!FacebookBinding.isLoggedIn())
        {
            SocialNetworkingManager.facebookLogin += PostMessageWithImageLinkAndMessageToFacebook;
            // This handler, too, removes itself after the first login.
            SocialNetworkingManager.facebookLogin += ShowLoginInDebug;
            FacebookBinding.login();
        }
        else
        {
			// When already logged in, ShowLoginInDebug is not attached, so nothing is logged.
			PostMessageWithImageLinkAndMessageToFacebook();
        }
	}

	public void ShowLoginInDebug(){
		// test debug message
		Debug.Log("LOGGED IN");
		SocialNetworkingManager.facebookLogin -= ShowLoginInDebug;
	}

	private void PostMessageWithImageLinkAndMessageToFacebook(){
		// The fourth stored field, the image link, is passed in the image position of the dialog.
		FacebookBinding.showPostMessageDialogWithOptions(_link, _linkName, _pathToImage, _caption);
		SocialNetworkingManager.facebookLogin -= PostMessageWithImageLinkAndMessageToFacebook;
	}

    private void TwitterSendFollowUsRequest(string thanksMessage)
    {
        if (!_initIsDone)
            throw new Exception("Social manager is not initialized! Call Initialize method first!");

        _thanksMessage = thanksMessage;

        if (!TwitterBinding.isLoggedIn())
        {
            // Same rule as Facebook, on the Twitter login event.
            SocialNetworkingManager.twitterLogin += SendFollowUsRequest;
            TwitterBinding.showOauthLoginDialog();
        }
        else
        {
            this.SendFollowUsRequest();
        }
    }

    private void SendFollowUsRequest()
    {
        // The parameters are built afresh on each call and are the same every time.
        var parameters = new Dictionary<string, string>()
        {
            {"follow", "true"},
            {"screen_name", "examplestudio"},
            {"user_id", "examplestudio"}
        };

        // The answer arrives through twitterRequestDidFinishEvent or twitterRequestDidFailEvent,
        // which Initialize routes to StartSuccessCustomRequestEvent and StartFailEvent.
        TwitterBinding.performRequest("POST", "/friendships/create.json", parameters);
        SocialNetworkingManager.twitterLogin -= SendFollowUsRequest;
    }

    private void TwitterPostMessage(string someText, string thanksMessage)
    {
        if (!_initIsDone)
            throw new Exception("Social manager is not initialized! Call Initialize method first!");

        _thanksMessage = thanksMessage;
        _someText = someText;

        if (!TwitterBinding.isLoggedIn())
        {
            SocialNetworkingManager.twitterLogin += PostTextTweet;
            TwitterBinding.showOauthLoginDialog();
        }
        else
        {
            this.PostTextTweet();
        }
    }

    private void PostTextTweet()
    {
        // The result returns through twitterPost or twitterPostFailed, and so reaches
        // StartSuccessEvent or StartFailEvent.
        TwitterBinding.postStatusUpdate(_someText);
        SocialNetworkingManager.twitterLogin -= PostTextTweet;
    }

    private void TwitterPostImage(string someText, string imageName, string thanksMessage)
    {
        if (!_initIsDone)
            throw new Exception("Social manager is not initialized! Call Initialize method first!");

        _someText = someText;
        _imageName = imageName;
        _thanksMessage = thanksMessage;

        if (!TwitterBinding.isLoggedIn())
        {
            SocialNetworkingManager.twitterLogin += PostImageTweet;
            TwitterBinding.showOauthLoginDialog();
        }
        else
        {
            this.PostImageTweet();
        }
    }

    private void PostImageTweet()
    {
        // The path is built when the post runs, so an _imageName stored by a later request before
        // login completes is the one sent.
        _pathToImage = Application.persistentDataPath + "/" + _imageName;
        TwitterBinding.postStatusUpdate(_someText, _pathToImage);
        SocialNetworkingManager.twitterLogin -= PostImageTweet;
    }

    /// <summary>
    /// Removes exactly the handlers Initialize added and clears the flag so Initialize can add them
    /// again; _initIsDone stays set.
    /// </summary>
    private void Sleep()
    {
        if (_eventIsSet)
        {
            SocialNetworkingManager.facebookPost -= StartSuccessEvent;
            SocialNetworkingManager.facebookPostFailed -= StartFailEvent;
            SocialNetworkingManager.facebookReceivedCustomRequest -= StartSuccessCustomRequestEvent;
            SocialNetworkingManager.facebookCustomRequestFailed -= StartFailEvent;
            SocialNetworkingManager.twitterPost -= StartSuccessEvent;
            SocialNetworkingManager.twitterPostFailed -= StartFailEvent;
            SocialNetworkingManager.twitterRequestDidFinishEvent -= StartSuccessCustomRequestEvent;
            SocialNetworkingManager.twitterRequestDidFailEvent -= StartFailEvent;
            _eventIsSet = false;
        }
    }

    private void StartSuccessEvent()
    {
        // The alert is shown before subscribers run, and the thanks message is the one stored by
        // the most recent request.
        ShowSuccessDialog();

        if (SuccesEvent != null)
            SuccesEvent();
    }

    /// <summary>
    /// The error string is dropped, so subscribers learn only that some request failed, not which
    /// one or why.
    /// </summary>
    private void StartFailEvent(string error)
    {
        if (FailEvent != null)
            FailEvent();
    }

    /// <summary>
    /// The result object is ignored; apart from its parameter, this handler does the same as
    /// StartSuccessEvent.
    /// </summary>
    private void StartSuccessCustomRequestEvent(object obj)
    {
        ShowSuccessDialog();

        if (SuccesEvent != null)
            SuccesEvent();
    }

    private void ShowSuccessDialog()
    {
        // The alert has an empty title and a single "Ok" button.
        if (!string.IsNullOrEmpty(_thanksMessage))
            EtceteraBinding.showAlertWithTitleMessageAndButton(string.Empty, _thanksMessage, "Ok");
    }
}
