/*
 * Feedback button that can blink and, until it is first pressed, shows a bubble sprite and text
 * next to itself. The first press is recorded as a PlayerPrefs key, so the bubble does not come
 * back afterwards. What a press opens depends on platform and payment option: the mail manager
 * subscription off Android, a web page for the Amazon options on Android, and a prefilled mailto
 * link otherwise.
 */
using System;
using UnityEngine;

public class BuildMenuButtonMail : BlinkingButton
{
    public int ThankYouTextId;
    public int ThankYouTextIdMailCaptionId;
    public int MailTextId;
    public bool AutoBlink;
    public UnityEngine.Vector3 _bubblePosition = Vector3.zero;
    public UnityEngine.Vector3 _bubbleTextPosition = Vector3.zero;
    public GameObject BubbleSpritePrefab;
    public GameObject BubbleTextPrefab;

    private Container _bubbleSprite;
    private Container _bubbleText;

    public override void WakeUp_DontCallMeManually()
    {
        base.WakeUp_DontCallMeManually();
        // For the Amazon payment options both the bubble and the auto blink are skipped.
        if (Const.AndroidPaymentOptions == AndroidPaymentOptions.AmazonPremium || Const.AndroidPaymentOptions == AndroidPaymentOptions.AmazonSMS)
        {
            return;
        }
        // Only the key's presence is checked, so its stored value does not matter.
        if (!PlayerPrefs.HasKey("mail_bubble_pushed"))
        {
            _bubbleSprite = ObjectPool.Get(this.BubbleSpritePrefab);
            _bubbleSprite.WakeUp(this.myTransform, this._bubblePosition);
            _bubbleText = ObjectPool.Get(this.BubbleTextPrefab);
            _bubbleText.WakeUp(this.myTransform, this._bubbleTextPosition);
        }
        if (AutoBlink)
        {
            this.Blinker.Blink(Time.realtimeSinceStartup);
        }
    }

    public override void Hibernate_DontCallMeManually()
    {
        this.HibernateBubble();
        base.Hibernate_DontCallMeManually();

    }

    private void HibernateBubble()
    {
        if (this._bubbleSprite != null)
        {
            this._bubbleSprite.ReturnToPool();
            this._bubbleSprite = null;
        }
        if (this._bubbleText != null)
        {
            this._bubbleText.ReturnToPool();
            this._bubbleText = null;
        }
    }

    protected override void Action()
    {
        this.HibernateBubble();
        PlayerPrefs.SetString("mail_bubble_pushed", "yep!");
        // Any exception thrown inside is swallowed; by then the bubble has already been removed
        // and the key saved.
        try
        {
            if (Application.platform != RuntimePlatform.Android)
            {
                // The language enum name is lowercased and passed as the language code, together
                // with three localized texts.
                UtilityContainer.Instance.MailManager.SubscribeOnMailListing(Strings.Language.ToString().ToLower(), Strings.Get(this.ThankYouTextId), Strings.Get(this.ThankYouTextIdMailCaptionId), Strings.Get(this.MailTextId));
            }
            else if (Const.AndroidPaymentOptions == AndroidPaymentOptions.AmazonPremium || Const.AndroidPaymentOptions == AndroidPaymentOptions.AmazonSMS)
            {
                if (Strings.Language == Lang.RU)
                {
                    Application.OpenURL("https://social.example/game-page");
                }
                else
                {
                    Application.OpenURL("http://social-community.example/game-page");
                }
            }
            else
            {

                // Text 3127 serves as a format that takes the bundle version, operating system and
                // device model.
                string body = string.Format(Strings.Get(3127), Const.AndroidBundleVersion, SystemInfo.operatingSystem, SystemInfo.deviceModel);
                string url = string.Format("mailto:{0}?subject={1}&body={2}", Const.AndroidEmailToSend, Strings.Get(3126), body);
                Application.OpenURL(url);
            }
            GlobalStats.Log(FlurryEvents.MailFeedback);
        }
        catch
        {
        }

    }
}
