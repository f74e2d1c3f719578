/*
 * Posts a Twitter message built from two localized texts and logs the share event.
 */
using System;
using UnityEngine;

public class BuildMenuButtonTwitter : ButtonBase
{
    protected override void Action()
    {
        UtilityContainer.Instance.SocialManager.TwitterPostMessage(Strings.Get(6000), Strings.Get(530));
		GlobalStats.Log(FlurryEvents.ShareTwitter);
    }
}
