/*
 * Asks the mail manager to send an invite, passing the current language name in lower case.
 */
using UnityEngine;

public class ButtonInviteChinaFriend : ButtonBase {
    override protected void Action() {
        UtilityContainer.Instance.MailManager.InviteChinaFriend(Strings.Language.ToString().ToLower());
    }
}
