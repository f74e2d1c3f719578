using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Description box of a mission card. SetMissionDescription is called on the card's template
/// before the card is taken from the pool, so it writes the text into the TextBox of the same
/// object, whose fields the pooled copy carries: the mission's title, its number among the
/// planet's missions, and, when the mission is open (no locker), its description (the iPhone one
/// on the iPhone layout) and its target.
/// </summary>
public class MenuMissionDescription : MonoBehaviour
{
    /// <summary>
    /// True for a locked mission: its description and target are not shown.
    /// </summary>
    public bool IsLockerNeeded;

    public void SetMissionDescription(int descStringId, int iphoneDescStringId, int titleStringId, int missionCode, int missionsCount, XmlMissionTarget task)
    {
        TextBox textBox = GetComponent<TextBox>();
        if (textBox == null)
        {
            return;
        }

        List<string> lines = new List<string>();
        lines.Add(Strings.Get(titleStringId));
        lines.Add(string.Format(Strings.Get(Const.StringIdMissionPattern), missionCode, missionsCount));
        if (!IsLockerNeeded)
        {
            lines.Add(Strings.Get(Main.IsIphoneVersion ? iphoneDescStringId : descStringId));
            lines.Add(string.Format(Strings.Get(Const.StringIdMisionTargetTemplate), Strings.Get(Const.MissionTargetsDictionary[task])));
        }

        textBox.StringID = -1;
        textBox.TextParamList.Clear();
        textBox.Text = string.Join(Strings.NewLineSymbol, lines.ToArray());
    }
}
