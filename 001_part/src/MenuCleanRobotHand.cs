/*
 * Menu base that attaches a pooled robot hand to itself while awake, shows and hides the hand with
 * the menu, and returns it to the pool on hibernation.
 */
using UnityEngine;
using System.Collections;

public class MenuCleanRobotHand : MenuBase {

    [SerializeField]
    private GameObject _robotHandPrefab;

    private Container _robotHand;

    /// <summary>
    /// The hand is created after the base wake-up, placed at the menu origin and given this menu as
    /// its parent.
    /// </summary>
    public override void WakeUp_DontCallMeManually()
    {
        base.WakeUp_DontCallMeManually();

        if (_robotHandPrefab != null)
        {
            _robotHand = ObjectPool.Get(_robotHandPrefab);

		    _robotHand.WakeUp(myTransform, Vector3.zero);

            _robotHand.myGameObject.GetComponent<RobotHand>().ParentMenu = this;
        }
	}

    /// <summary>
    /// The hand goes back to the pool before the base hibernates the menu itself.
    /// </summary>
    public override void Hibernate_DontCallMeManually()
    {
        if (_robotHand != null)
        {
            _robotHand.ReturnToPool();
            _robotHand = null;
        }

        base.Hibernate_DontCallMeManually();
    }

    /// <summary>
    /// These handlers expect the hand to exist, which needs the prefab assigned; the hand shows
    /// after the base show and hides before the base hide.
    /// </summary>
    protected override void OnMenuShow()
    {
        base.OnMenuShow();
        _robotHand.myGameObject.GetComponent<RobotHand>().Show();
    }

    protected override void OnMenuHide()
    {
        _robotHand.myGameObject.GetComponent<RobotHand>().Hide();
        base.OnMenuHide();
    }

    public override void Command(Hashtable args)
    {
    }
}
