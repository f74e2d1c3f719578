/*
 * Turns the end-of-mission screenshot into a short editable post. On wake-up the menu centres
 * itself, spawns pooled button containers from the paired prefab and position arrays, and fills
 * the static textToSend from a localized format string and the total score. OnGUI then draws that
 * text in a text area scaled from design units to the real screen, so edits land straight in
 * textToSend, which the share buttons read. Hibernating returns the spawned containers to the
 * pool. After hibernating, a one-shot static flag can open MenuEndMission.
 */
using static GamePlay;
using UnityEngine;

public class MenuScreenshot : MenuBase
{
    public int PostedTextStringId = 540;
    public string inputTextboxName = "fbtext";
    
    /// <summary>
    /// Static, so it counts wake-ups across all instances; PostWakeUp adds one each time.
    /// </summary>
    private static int _callIndex = 0;
    /// <summary>
    /// Rebuilt on every OnGUI call from inputTextboxPosition, so it follows changes in the real
    /// screen size.
    /// </summary>
    private Rect _currentInputTextBoxRect;
    
    [SerializeField] public GameObject[] commonPrefabs;
    [SerializeField] public Vector2[] commonPositions;
    /// <summary>
    /// Given in the design units of Const.ScreenWidth and Const.ScreenHeight, not in pixels.
    /// </summary>
    [SerializeField] public Rect inputTextboxPosition;
    [SerializeField] public Font SomeNiceFont;
    // Instantiated from common prefabs, positions are taken from scripts.
    private Container[] commonInstances;
    /// <summary>
    /// Static so other classes can read the edited text. It is overwritten on each wake-up and on
    /// every OnGUI frame.
    /// </summary>
    public static string textToSend=null;

    /// <summary>
    /// Only x of the initial position is set here; its y keeps whatever value it already has.
    /// </summary>
    public override void Init_DontCallMeManually()
    {
        // InitialPosition for each component is STEADY, see SmoothMover Class.
        InitialPosition.x = Const.ScreenWidth / 2.0f;
        
        // FinalOnscreenPosition for each component may vary.
        FinalOnscreenPosition.x = Const.ScreenWidth / 2.0f;
        FinalOnscreenPosition.y = Const.ScreenHeight / 2.0f;
        
        base.Init_DontCallMeManually();
    }
    
    protected override void PostHibernate()
    {
        base.PostHibernate();
        // I dunno, is it nice to put some tweaky-shmeeky-logic in here.
        if (ButtonMenuEndMissionScreenshot.ShowMenuEndMission == true)
        {
            // The flag is cleared before the menu opens, so each time it is set, MenuEndMission
            // opens only once.
            ButtonMenuEndMissionScreenshot.ShowMenuEndMission = false;
            myGUI.ShowMenu("MenuEndMission");
        }
    }
    
    
    protected override void PostWakeUp()
    {
        _callIndex++;
        
        myTransform.position = new Vector3(Const.ScreenWidth / 2.0f, Const.ScreenHeight / 2.0f, 0.0f);
        
        // Вот это все можно и для попапов сделать, я так думаю.
        instantiatePrefabs(commonPrefabs, commonPositions, out commonInstances);
        // The score is cast to int, which truncates: a total of 1234.9 is written into the format
        // string as 1234.
        textToSend = string.Format(Strings.Get(PostedTextStringId), (int)GameScores.getTotalScores());
    }
    
    /// <summary>
    /// The arrays are paired by index. A null array or a length mismatch gives a null result and
    /// spawns nothing. A null prefab leaves a null slot, so the indices stay aligned with the
    /// positions.
    /// </summary>
    private void instantiatePrefabs(GameObject[] prefabs, Vector2[] prefabPositions, out Container[] instances)
    {
        if (prefabs == null 
            || prefabPositions == null 
            || prefabs.Length != prefabPositions.Length) 
        {
            instances = null;
            return;
        }
        
        instances = new Container[prefabs.Length];
        for (int i = 0; i < instances.Length; ++i)
        {
            Container container;
            if (prefabs[i] != null)
            {
                container = ObjectPool.Get(prefabs[i]);
                // Each container is parented to this menu at its paired position, with z at 0.
                container.WakeUp(gameObject.transform, new Vector3(prefabPositions[i].x, prefabPositions[i].y, 0f));
                if (container.Button != null) 
                {
                    container.Button.SetParentMenu(this);
                }
            }
            else
            {
                container = null;
            }
            instances[i] = container;
        }
    }

    /// <summary>
    /// Accepts a null array and null slots. It clears each slot after returning it, so a second
    /// call returns nothing twice.
    /// </summary>
    private void destroyInstances(Container[] instances)
    {
        if (instances == null) 
        {
            return;
        }
        for (int i = 0; i < instances.Length; ++i) 
        {
            if (instances[i] != null) 
            {
                instances[i].ReturnToPool();
                instances[i] = null;
            }
        }
    }
    
    public override void Command (System.Collections.Hashtable args)
    {
    }
    
    public override void Hibernate_DontCallMeManually()
    {
        base.Hibernate_DontCallMeManually();
        destroyInstances(commonInstances);
    }
    
    private void OnGUI () 
    {
        // Each value scales from design units to pixels. With a design width of 960 and a real
        // width of 1920, an x of 100 becomes 200.
        _currentInputTextBoxRect.x = inputTextboxPosition.x / Const.ScreenWidth  * Screen.width;
        _currentInputTextBoxRect.y = inputTextboxPosition.y / Const.ScreenHeight * Screen.height;
        _currentInputTextBoxRect.width  = inputTextboxPosition.width  / Const.ScreenWidth  * Screen.width;
        _currentInputTextBoxRect.height = inputTextboxPosition.height / Const.ScreenHeight * Screen.height;
        
        GUI.SetNextControlName(inputTextboxName);
        // Input is capped at 140 characters. A new style is built each frame, copying the skin's
        // text area with the font swapped.
        textToSend = GUI.TextArea (_currentInputTextBoxRect, textToSend, 140, new GUIStyle(GUI.skin.textArea) { font = SomeNiceFont });
    }
}
