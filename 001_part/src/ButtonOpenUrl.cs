/*
 * A ButtonBase subclass whose Action override has an empty body, so a press runs nothing here.
 */
using UnityEngine;

public class ButtonOpenUrl : ButtonBase {
    override protected void Action() {
    }
}
