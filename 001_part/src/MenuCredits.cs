/*
 * Runs the credits screen: a noise and frame overlay that fade in, a moving scanline, and a column
 * of credit text and images that scrolls. OnMenuShow fetches all eight elements from ObjectPool
 * and sets _enabled. Update then moves the scanline and the credits container each frame and
 * places the other elements relative to the credits. OnMenuHide clears _enabled and returns those
 * elements to the pool, and Escape leads back to MenuMain.
 */
using System.Collections;
using UnityEngine;

public class MenuCredits : MenuBase {

    public GameObject screenNoisePrefab;
    public GameObject screenFramePrefab;
    public GameObject creditsPrefab;
    public GameObject creditsTitlePrefab;
    public GameObject publisherTitlePrefab;
    public GameObject totalDefenceImagePrefab;
    public GameObject lansaRixImagePrefab;
    public GameObject renbeMexImagePrefab;

    private Container screenNoise;
    private Container screenFrame;
    private Container credits;
    private Container creditsTitles;
    private Container publisherTitles;
    private Container totalDefenceImage;
    private Container lansaRixImage;
    private Container renbeMexImage;

	/// <summary>
	/// The child named "Line" is found in Init. Its renderer is enabled only while the menu is
	/// shown.
	/// </summary>
	private Transform screenLineTransform;
	private Renderer screenLineRenderer;

    /// <summary>
    /// Gates Update, which reads the pooled containers. Those are null before a show and after a
    /// hide.
    /// </summary>
    private bool _enabled;

    /// <summary>
    /// Scanline scroll speed in units per second, and the band it wraps within.
    /// </summary>
    public float screenLineSpeedY = 200;
    public float screenLineMinY = -100;
    public float screenLineMaxY = 868;

    /// <summary>
    /// Credits scroll speed and wrap band. creditsMinY is also the starting offset below the menu
    /// position.
    /// </summary>
    public float creditsSpeedY = 150;
    public float creditsMinY = -300;
    public float creditsMaxY = 1300;

    public float gameImageOffset = 100;
    public float lansaRixImageOffset = 200;
    public float renbeMexImageOffset = 200;
    public float publisherTitlesOffset = 200;
    public static CreditsPreceeder Preceeder;

    override public void Init_DontCallMeManually() {
        base.Init_DontCallMeManually();

		// Requires a direct child named "Line". Its renderer stays hidden until the menu is shown.
		screenLineTransform = myTransform.Find ("Line");
		screenLineRenderer = screenLineTransform.GetComponent<Renderer> ();
		screenLineRenderer.enabled = false;
    }

    protected override void OnMenuShow() {
        base.OnMenuShow();

        _enabled = true;

		screenNoise = ObjectPool.Get(this.screenNoisePrefab);
		screenNoise.WakeUp(myTransform.position);
		screenNoise.Image.SetAlpha(0);
		screenNoise.Image.Fader.Fade(1, 1);

		screenFrame = ObjectPool.Get(screenFramePrefab);
        screenFrame.Image.SetImageSize(Const.ScreenSizeNormalized);

        if (screenFrame != null) {
            screenFrame.WakeUp(myTransform, Vector3.zero);
			screenFrame.Image.SetAlpha(0);
			screenFrame.Image.Fader.Fade(1, 1);
        }

        credits = ObjectPool.Get(creditsPrefab);
        // Each element starts at creditsMinY below the menu origin plus its own offset. On the
        // first enabled frame, Update repositions every element except the credits container
        // relative to that container.
        credits.WakeUp(myTransform.position + new Vector3(0, creditsMinY, 0));

        creditsTitles = ObjectPool.Get(creditsTitlePrefab);
        creditsTitles.WakeUp(myTransform.position + new Vector3(0, creditsMinY, 0));

        publisherTitles = ObjectPool.Get(publisherTitlePrefab);
        publisherTitles.WakeUp(myTransform.position + new Vector3(0, creditsMinY + publisherTitlesOffset, 0));

        totalDefenceImage = ObjectPool.Get(totalDefenceImagePrefab);
        totalDefenceImage.WakeUp(myTransform.position + new Vector3(0, creditsMinY + gameImageOffset, 0));

        lansaRixImage = ObjectPool.Get(lansaRixImagePrefab);
        lansaRixImage.WakeUp(myTransform.position + new Vector3(0, creditsMinY + lansaRixImageOffset, 0));

        renbeMexImage = ObjectPool.Get(renbeMexImagePrefab);
        renbeMexImage.WakeUp(myTransform.position + new Vector3(0, creditsMinY + renbeMexImageOffset, 0));


        // Only the first configured button is woken, and OnMenuHide disables that same one.
        if (buttons != null && buttons.Length > 0 && buttons[0] != null) {
            buttons[0].WakeUp(myTransform, Vector3.zero);
        }

        //Show scanline
        screenLineRenderer.enabled = true;

		//Center menu
		myTransform.position = new Vector3(Const.ScreenWidth / 2f, Const.ScreenHeight / 2f);
    }

    override protected void OnMenuHide() {

        // Every reference is null-checked and then cleared. Hiding twice, or hiding before any
        // show, therefore returns nothing to the pool a second time.
        if (screenLineRenderer != null) {
            screenLineRenderer.enabled = false;
        }

        _enabled = false;

        if (screenNoise != null) {
            screenNoise.ReturnToPool();
            screenNoise = null;
        }

        if (screenFrame != null) {
            screenFrame.ReturnToPool();
            screenFrame = null;
        }

        if (credits != null) {
            credits.ReturnToPool();
            credits = null;
        }

        if (creditsTitles != null) {
            creditsTitles.ReturnToPool();
            creditsTitles = null;
        }

        if (publisherTitles != null) {
            publisherTitles.ReturnToPool();
            publisherTitles = null;
        }

        if (lansaRixImage != null) {
            lansaRixImage.ReturnToPool();
            lansaRixImage = null;
        }

        if (renbeMexImage != null) {
            renbeMexImage.ReturnToPool();
            renbeMexImage = null;
        }

        if (totalDefenceImage != null) {
            totalDefenceImage.ReturnToPool();
            totalDefenceImage = null;
        }

        if (buttons != null && buttons.Length > 0 && buttons[0] != null) {
            buttons[0].Disable();
        }

        // base.OnMenuHide runs last, after this menu's own elements are released.
        base.OnMenuHide();
    }

    override public void Command(Hashtable args) {
        /* empty */
    }

    /// <summary>
    /// Example of a scroll step: speed 200 and deltaTime 0.02 give 4 units. At y 866 the line would
    /// pass 868, so it jumps back to -100 instead of moving. A negative speed wraps the other way,
    /// from below the minimum up to the maximum.
    /// </summary>
    public void Update() {
        if (!_enabled) {
            return;
        }

        Vector3 nextValue = screenLineTransform.position;
		float nextOffset = screenLineSpeedY * Time.deltaTime;
        if (nextValue.y + nextOffset > screenLineMaxY) {
            nextValue.y = screenLineMinY;
        }
        else if (nextValue.y + nextOffset < screenLineMinY) {
            nextValue.y = screenLineMaxY;
        }
        else {
            nextValue.y += nextOffset;
        }
		screenLineTransform.position = nextValue;

        // The credits use the same wrap rule. At speed 150, deltaTime 0.02 and y 1298, the step of
        // 3 would pass 1300, so y resets to -300.
        nextValue = credits.myTransform.position;
        nextOffset = creditsSpeedY * Time.deltaTime;
        if (nextValue.y + nextOffset > creditsMaxY) {
            nextValue.y = creditsMinY;
        }
        else if (nextValue.y + nextOffset < creditsMinY) {
            nextValue.y = creditsMaxY;
        }
        else {
            nextValue.y += nextOffset;
        }
        credits.myTransform.position = nextValue;

        // The other elements follow the wrapped credits position each frame: the titles sit 70
        // below it, the publisher titles are shifted by their offset, and the images sit 770 plus
        // their offset above. They all wrap together with the credits.
        creditsTitles.myTransform.position = nextValue + new Vector3(0, -70, 0);
        publisherTitles.myTransform.position = nextValue + new Vector3(0, -70 + publisherTitlesOffset, 0);
        totalDefenceImage.myTransform.position = new Vector3(nextValue.x, nextValue.y + gameImageOffset + 770, nextValue.z);
        lansaRixImage.myTransform.position = new Vector3(nextValue.x, nextValue.y + lansaRixImageOffset + 770, nextValue.z);
        renbeMexImage.myTransform.position = new Vector3(nextValue.x, nextValue.y + renbeMexImageOffset + 770, nextValue.z);

        if (Input.GetKeyDown(KeyCode.Escape)) {
            myGUI.HideMenu("MenuCredits");
            myGUI.ShowMenu("MenuMain");
        }
    }
}
