/*
 * A ButtonBase subclass with an empty Action override that declares a fileName field.
 */
using UnityEngine;

public class MailButtonSend : ButtonBase {
    string fileName;
    override protected void Action() {
    }
}
