/*
 * Shares a Facebook post with the fixed store link, image link and caption, using the Russian
 * message when that is the current language and the English one otherwise.
 */
using System;
using UnityEngine;

public class BuildMenuButtonFacebook : ButtonBase
{
    protected override void Action()
    {
		string message = null, caption = null;
		if (Strings.Language == Lang.RU) {
			caption = "Total Defense 3D";
			message = "Игра в стиле Tower Defense для iOS и Android";
		} else {
			caption = "Total Defense 3D";
			message = "Tower Defense like game for iOS and Android";
		}
        UtilityContainer.Instance.SocialManager.FacebookPostMessageWithImageLinkAndMessage(Const.FacebookAndroidLink, caption, Const.FacebookImageLink, message);
    }
}
