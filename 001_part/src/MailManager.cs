using System;
using UnityEngine;

/// <summary>
/// Hands the game's mails to the device's mail program (a mailto: URL, values escaped): the
/// subscription to the game's news goes to Const.AndroidEmailToSend and is thanked for; the
/// invitation has no recipient and carries the game's download link. Its texts come from Strings,
/// which hold the language that the callers pass. Callers use it through MailManagerWrapper
/// (UtilityContainer).
/// </summary>
public sealed class MailManager : MonoBehaviour
{
    #region Fields

    private string _gameId = string.Empty;

    #endregion

    #region Methods

    /// <summary>
    /// Signs the player up for the game's mailing list with a mail of the given caption and text,
    /// then thanks the player.
    /// </summary>
    private void SubscribeOnMailListing(string lang, string thanksMessage, string mailCaption, string mailText)
    {
        OpenMail(Const.AndroidEmailToSend, mailCaption, mailText);
        EtceteraBinding.showAlertWithTitleMessageAndButton(string.Empty, thanksMessage, "Ok");
    }

    private void InviteChinaFriend(string lang)
    {
        OpenMail(string.Empty, Strings.Get(7326), string.Format(Strings.Get(7356), Const.MainDownloadLink));
    }

    private static void OpenMail(string to, string subject, string body)
    {
        Application.OpenURL(string.Format("mailto:{0}?subject={1}&body={2}", to, Uri.EscapeDataString(subject), Uri.EscapeDataString(body)));
    }

    #endregion

    #region Wrapper

    public class MailManagerWrapper
    {
        private MailManager _mailManagerInstance;

        public MailManagerWrapper(MailManager mailManager)
        {
            _mailManagerInstance = mailManager;
        }

        public string GameID
        {
            get { return _mailManagerInstance._gameId; }
            set { _mailManagerInstance._gameId = value; }
        }

        public void SubscribeOnMailListing(string lang, string thanksMessage, string mailCaption, string mailText)
        {
            _mailManagerInstance.SubscribeOnMailListing(lang, thanksMessage, mailCaption, mailText);
        }

        public void InviteChinaFriend(string lang)
        {
            _mailManagerInstance.InviteChinaFriend(lang);
        }
    }

    #endregion
}
