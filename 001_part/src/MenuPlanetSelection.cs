/*
 * Planet selection menu. Enabling the component publishes it as the static Instance, and disabling
 * it clears Instance. PostWakeUp creates two robot-hand containers from their prefabs, and showing
 * or hiding the menu shows or hides those hands and toggles IsActive. On show, the second
 * bottom-slider button blinks while skill points remain and not every skill is maxed. Each frame,
 * the game camera is pinned to the default menu position and field of view, and Escape goes back
 * to MenuMain.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using DialogsQuests;
using static GamePlay;

public class MenuPlanetSelection : MainSceneSlidingMenu
{
    public static MenuPlanetSelection Instance = null;

	[SerializeField] private GameObject _starsHandPrefab;

	private Container _starsHand;

	[SerializeField]
	private GameObject _purchaseStarsHandPrefab;

	private Container _purchaseStarsHand;

	private Blinker _skillsButtonBlinker;
	
	private void OnEnable()
    {
        Instance = this;
    }

    private void OnDisable()
    {
        Instance = null;
    }

    protected override void OnMenuShow()
    {
        base.OnMenuShow();

        IsActive = true;
        if (_starsHand != null) {
	        _starsHand.myGameObject.GetComponent<RobotHand>().Show();
        }

        if (_purchaseStarsHand != null)
        {
            _purchaseStarsHand.myGameObject.GetComponent<RobotHand>().Show();
        }

        if (_skillsButtonBlinker == null)
        {
            // The blinker is looked up on the second bottom-slider button once and then cached.
            _skillsButtonBlinker = BottomSlider.Buttons.ToList()[1].myGameObject.GetComponent<BlinkingButton>().Blinker;
        }

        // Stopped first, so a blink from an earlier show does not carry over when the skill
        // condition no longer holds.
        _skillsButtonBlinker.StopBlink(0);

        if (GamePlay.SkillManager.SkillPoints > 0 && !GamePlay.SkillManager.AreAllSkillsMaxed())
        {
            _skillsButtonBlinker.Blink(0);
        }
	}

	protected override void OnMenuHide()
	{
        base.OnMenuHide();
        IsActive = false;
        if (_starsHand != null) {
		    _starsHand.myGameObject.GetComponent<RobotHand>().Hide();
        }

        if (_purchaseStarsHand != null)
        {
            _purchaseStarsHand.myGameObject.GetComponent<RobotHand>().Hide();
        }
    }
	
	protected override void PostWakeUp() {
		if (_starsHandPrefab != null) {
			_starsHand = ObjectPool.Get(_starsHandPrefab);
			_starsHand.WakeUp(myTransform, Vector3.zero);
		}

        if (_purchaseStarsHandPrefab != null)
        {
            _purchaseStarsHand = ObjectPool.Get(_purchaseStarsHandPrefab);
            _purchaseStarsHand.WakeUp(myTransform, Vector3.zero);
        }
    }
    
    public override void Command(System.Collections.Hashtable args)
    {
       
    }

    public override void ProcessTouch(Vector2 pos, TouchPhase phase)
    {
    }

    private void Update()
    {
        CameraGame.Get().transform.position = CameraGame.DefaultMenuPosition;
        CameraGame.Get().fieldOfView = CameraGame.DefaultMenuFoV;
        
        if (myGUI.IsActiveMenu("MenuPlanets") && Input.GetKeyDown(KeyCode.Escape))
        {
            myGUI.HideMenu("MenuPlanets");
            myGUI.ShowMenu("MenuMain");
        }
    }
}
