using UnityEngine;

/// <summary>
/// Stands in for the mail service. The service is not here, so each mail is written to the log
/// instead of being sent, and counts as sent: the caller's thank-you text is then shown, as after a
/// real send. Callers use it through MailManagerWrapper (UtilityContainer).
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
        Debug.Log(string.Format("MailManager (mail service stand-in): mailing list mail for game '{0}', language '{1}', caption '{2}', text '{3}'",
            _gameId, lang, mailCaption, mailText));

        EtceteraBinding.showAlertWithTitleMessageAndButton(string.Empty, thanksMessage, "Ok");
    }

    private void InviteChinaFriend(string lang)
    {
        Debug.Log(string.Format("MailManager (mail service stand-in): friend invitation mail for game '{0}', language '{1}'",
            _gameId, lang));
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
