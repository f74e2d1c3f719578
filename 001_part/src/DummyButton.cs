/*
 * Concrete ButtonBase whose Action override is empty, so triggering it performs nothing of its
 * own.
 */
using UnityEngine;

public class DummyButton : ButtonBase {

    protected override void Action()
    {
    }
}
