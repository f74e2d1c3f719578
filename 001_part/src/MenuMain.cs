/*
 * Main menu that wakes the game logo and, while any planet is still unpurchased, a purchase robot
 * hand. When shown it slides the logo in, starts looping logo blinks and tries to show a bunny
 * hand for a limited time. The _show flag connects showing and hiding to the delayed coroutines,
 * which check it so nothing pops up after the menu is hidden. Escape quits the application and the
 * Menu key switches to the options menu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class MenuMain : MainSceneSlidingMenu
{
    [SerializeField]
    private GameObject _purchaseRobotHandPrefab;

    [SerializeField]
    private GameObject _bunnyHandPrefab;

    [SerializeField]
    private GameObject _gameLogoPrefab;

    /// <summary>
    /// Seconds each logo blink lasts, copied to every blinker.
    /// </summary>
    [SerializeField]
    private float _logoBlinkDuration = 1f;

    /// <summary>
    /// Seconds between logo blinks; the blinkers are set to loop.
    /// </summary>
    [SerializeField]
    private float _logoBlinkInterval = 5f;

    /// <summary>
    /// Seconds after the menu is shown before the bunny hand appears.
    /// </summary>
    [SerializeField]
    private float _bunnyShowDelay = 2f;
    
    private Container _gameLogo;
    private Container _purchaseRobotHand;
    private Container _bunnyHand;

    /// <summary>
    /// True between OnMenuShow and OnMenuHide; the bunny coroutine reads it after its first wait.
    /// </summary>
    private bool _show;

    /// <summary>
    /// The logo's children that implement IBlinkable and whose object name contains "blink" in any
    /// letter case.
    /// </summary>
    private List<IBlinkable> _gameLogoBlinkers;

    #region BunnyManager 

    private BunnyManager.BunnyManagerWrapper Bunny { get { return UtilityContainer.Instance.BunnyManager; } }

    private void OnBunnyInitialized(object sender, System.EventArgs e)
    {
    }

    /// <summary>
    /// Needs the bunny manager initialized, the menu shown and a prefab. The hand is made once and
    /// reused, sized to the texture plus 24 on each axis, so a 200x100 texture gives 224x124.
    /// </summary>
    private void ShowBunny()
    {
        if (!Bunny.IsBunnyInitialized)
            return;

        if (!_show)
            return;

        if (_bunnyHand == null)
        {
            if (_bunnyHandPrefab == null)
                return;

            _bunnyHand = ObjectPool.Get(_bunnyHandPrefab);
            _bunnyHand.WakeUp(myTransform, Vector3.zero);
            _bunnyHand.myGameObject.GetComponent<RobotHand>().ContentSize = new Vector2(UtilityContainer.Instance.BunnyManager.Texture.width, UtilityContainer.Instance.BunnyManager.Texture.height) + new Vector2(24, 24);
            _bunnyHand.myGameObject.GetComponent<RobotHand>().ParentMenu = this;
        }
        
        StartCoroutine(BunnyShowCoroutine(_bunnyShowDelay, Bunny.ShowTime));
    }

    /// <summary>
    /// Waits showDelay and stops if the menu was hidden in the meantime; otherwise it shows the
    /// hand, keeps it for hideDelay and then hides it.
    /// </summary>
    private IEnumerator BunnyShowCoroutine(float showDelay, float hideDelay)
    {
        yield return new WaitForSeconds(showDelay);

        if (!_show)
            yield break;

        _bunnyHand.myGameObject.GetComponent<RobotHand>().Show();
        if (_show)
            yield return new WaitForSeconds(hideDelay);

        _bunnyHand.myGameObject.GetComponent<RobotHand>().Hide();
    }

    private void HideBunny()
    {
        if (_bunnyHand != null)
        {
            _bunnyHand.myGameObject.GetComponent<RobotHand>().Hide();
        }
    }

    #endregion

    /// <summary>
    /// The time scale is reset to 1 before the base wake-up so timed waits and animations in this
    /// menu run at normal speed.
    /// </summary>
    public override void WakeUp_DontCallMeManually()
    {
		Time.timeScale = 1f;

	    base.WakeUp_DontCallMeManually();

		if (_gameLogoPrefab != null)
		{
			_gameLogo = ObjectPool.Get(_gameLogoPrefab);

		    // The logo is placed at an x offset of 512 from the menu origin.
		    _gameLogo.WakeUp(myTransform, new Vector3(512, 0, 0));

            _gameLogoBlinkers = _gameLogo.myGameObject.GetComponentsInChildren<MonoBehaviour>()
                .Where(x => x is IBlinkable)
                .Where(x => x.name.ToLower().Contains("blink"))
                .Cast<IBlinkable>().ToList();

            if (_gameLogoBlinkers != null)
            {
                foreach (var blinker in _gameLogoBlinkers)
                {
                    blinker.Blinker.BlinkDuration = _logoBlinkDuration;
                    blinker.Blinker.BlinkInterval = _logoBlinkInterval;
                    blinker.Blinker.Looped = true;
                }
            }
        }

        // The purchase hand exists only while some planet is unpurchased, which is why its show
        // and hide calls are null-checked.
        if (!PurchaseManager.IsAllPlanetsPurchased())
        {
            _purchaseRobotHand = ObjectPool.Get(_purchaseRobotHandPrefab);
            _purchaseRobotHand.WakeUp(myTransform, Vector3.zero);
        }

        // The two fade calls are deferred to the end of the frame through a coroutine.
        StartCoroutine(BackgroundFadeCoroutine());
    }

    private IEnumerator BackgroundFadeCoroutine()
    {
        yield return new WaitForEndOfFrame();
        myGUI.FadeBackground(1f, 0f);
        myGUI.FadeBackground(0.7f);
    }

    protected override void PostWakeUp()
    {
        CameraGame.resetInMenu();
    }

    /// <summary>
    /// Sets _show first so ShowBunny and its coroutine see the menu as visible. If the manager is
    /// not initialized yet, ShowBunny returns early and initialization is requested with the
    /// lowercase language code.
    /// </summary>
    protected override void OnMenuShow()
    {
        _show = true;

        ShowBunny();
        
        if (!Bunny.IsBunnyInitialized)
        {
            Bunny.Initialized += OnBunnyInitialized;
            Bunny.Initialize(Strings.Language.ToString().ToLower(), false);
        }

        if (_gameLogoBlinkers != null)
        {
            // Logo blinking starts 2 seconds after the menu is shown.
            StartCoroutine(LogoBlinkCoroutine(2f));
        }
        _gameLogo.myGameObject.GetComponentInChildren<Animation>().Play("GameLogoMoveIn");

        if (_purchaseRobotHand != null)
        {
            _purchaseRobotHand.myGameObject.GetComponent<RobotHand>().Show();
        }

        base.OnMenuShow();
    }

    /// <summary>
    /// Clearing _show makes a pending bunny coroutine stop before it shows the hand; the
    /// unsubscribe matches the subscription made in OnMenuShow.
    /// </summary>
    protected override void OnMenuHide()
    {
        Bunny.Initialized -= OnBunnyInitialized;
        _show = false;
        HideBunny();
        
        foreach (var blinker in _gameLogoBlinkers)
        {
            blinker.Blinker.StopBlink(0f);
        }

        _gameLogo.myGameObject.GetComponentInChildren<Animation>().Play("GameLogoMoveOut");

        if (_purchaseRobotHand != null)
        {
            _purchaseRobotHand.myGameObject.GetComponent<RobotHand>().Hide();
        }

        base.OnMenuHide();
    }

    private IEnumerator LogoBlinkCoroutine(float delay)
    {
        yield return new WaitForSeconds(delay);

        foreach (var blinker in _gameLogoBlinkers)
        {
            blinker.Blinker.Blink(0f);
        }
    }

    public override void Command(Hashtable args)
    {
    }

    /// <summary>
    /// Checked every frame, but it acts only while this menu is the active one.
    /// </summary>
    void Update()
    {
        if (myGUI.IsActiveMenu("MenuMain"))
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Application.Quit();
            }
            else if (Input.GetKeyDown(KeyCode.Menu))
            {
                myGUI.HideMenu("MenuMain");
                myGUI.ShowMenu("OptionsMain");
            }
        }
    }
}
