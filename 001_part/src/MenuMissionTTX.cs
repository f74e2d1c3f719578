/*
 * Mission info menu showing a key text box, a value text box and a row of three star icons. Init
 * takes the two text boxes and the stars from ObjectPool, using a full star for the first
 * StarsCount slots and a faded star for the rest. Hibernate disables all of these. PostWakeUp
 * moves the menu to the origin, parents the text boxes to it and wakes every child at its
 * serialized offset. SetMisionInfo writes to the TTXInfoValueTextBox object and to StarsCount, not
 * to the pooled containers, and the star choice reads StarsCount only in Init.
 */
using System;
using System.Collections.Generic;
using DialogsQuests;
using UnityEngine;

/// <summary>
/// Mission TTX Menu Class.
/// </summary>
public class MenuMissionTTX : MenuBase
{
    // ----------------------------------------
    // Serialize
    // ----------------------------------------
    
        [SerializeField]
        private Vector3 _ttxInfoKeyTextBoxPosition = new Vector3(175, 0);
    
        [SerializeField]
        private Vector3 _ttxInfoValueTextBoxPosition = new Vector3(190, 0);
    
        [SerializeField]
        private Vector3 _starsPosition = new Vector3(160, -70);
    
        [SerializeField]
        private float _starsMargin = 6;


    // ----------------------------------------
    // Inspector
    // ----------------------------------------

    /// <summary>
    /// Keys container prefab.
    /// </summary>
    public GameObject TTXInfoKeyTextBox;

    /// <summary>
    /// Values container prefab.
    /// </summary>
    public GameObject TTXInfoValueTextBox;
    
    /// <summary>
    /// Star icon prefab.
    /// </summary>
    public GameObject IconStars;
    
    /// <summary>
    /// Faded star icon prefab.
    /// </summary>
    public GameObject IconFadedStars;
    
    /// <summary>
    /// Number of stars to calculate on the default state.
    /// </summary>
    public int StarsCount;

    // ----------------------------------------
    // Fields
    // ----------------------------------------

    /// <summary>
    /// Keys container.
    /// </summary>
    private Container _ttxInfoKeyTextBox;

    /// <summary>
    /// Values container.
    /// </summary>
    private Container _ttxInfoValueTextBox;
    
    /// <summary>
    /// Star label set.
    /// </summary>
    private List<Container> _stars;
    
    /// <summary>
    /// Array of labels positions.
    /// </summary>
    private List<Vector3> _positions;

    /// <summary>
    /// Initializes this instance.
    /// </summary>
    public override void Init_DontCallMeManually()
    {
        // Set before the base call runs, so the value is already in place during base
        // initialization.
        AxisOrigin = Axis.BottomLeft;
        base.Init_DontCallMeManually();
        if (TTXInfoKeyTextBox != null)
        {
            _ttxInfoKeyTextBox = ObjectPool.Get(TTXInfoKeyTextBox);
        }

        if (TTXInfoValueTextBox != null)
        {
            _ttxInfoValueTextBox = ObjectPool.Get(TTXInfoValueTextBox);
        }
        
        // The number of star slots follows the positions list, which CalculateIconsPositions
        // always builds with three entries.
        _positions = CalculateIconsPositions(_starsPosition.x, _starsPosition.y, _starsMargin);
        _stars = new List<Container>();
        for (var i = 0; i < _positions.Count; i++)
        {
            Container star;
            // With StarsCount 2 the slots get full, full, faded; StarsCount 0 gives three faded
            // stars, and any value above 3 gives three full ones.
            if (i < StarsCount)
            {
                star = ObjectPool.Get(IconStars);
                star.myTransform.parent = myTransform;
            }
            else
            {
                star = ObjectPool.Get(IconFadedStars);
                star.myTransform.parent = myTransform;
            }

            _stars.Add(star);
        }
    }

    /// <summary>
    /// Hibernates this instance.
    /// </summary>
    public override void Hibernate_DontCallMeManually()
    {
        base.Hibernate_DontCallMeManually();
        if (_ttxInfoKeyTextBox != null)
        {
            _ttxInfoKeyTextBox.Disable();
        }
        
        if (_ttxInfoValueTextBox != null)
        {
            _ttxInfoValueTextBox.Disable();
        }
        
        // _stars stays null until Init has run.
        if (_stars != null)
        {
            foreach (var star in _stars)
            {
                star.Disable();
            }
        }
    }

    protected override void PostWakeUp() {
        myTransform.position = Vector3.zero;
        WakeUpTTXInfoTextBox(_ttxInfoKeyTextBox, _ttxInfoKeyTextBoxPosition);
        WakeUpTTXInfoTextBox(_ttxInfoValueTextBox, _ttxInfoValueTextBoxPosition);
        WakeUpStars();
    }
    
    private void WakeUpStars()
    {
        if (_stars != null && _positions != null)
        {
            for (var i = 0; i < _stars.Count; i++)
            {
                // Stars and positions share indices, so each icon wakes in the slot Init chose it
                // for.
                _stars[i].WakeUp(_positions[i]);
            }
        }
    }
    
    public override void Command(System.Collections.Hashtable args)
    {
        
    }

    private void WakeUpTTXInfoTextBox(Container container, Vector3 position)
    {
        if (container == null)
        {
            return;
        }
        
        // Parented to the menu before waking, so the box moves with the menu's transform.
        container.myTransform.parent = myTransform;
        container.WakeUp(position);
    }

    public void SetMisionInfo(int maxStarsForMission, float bestScore, int maxDifficultyTextID)
    {
        // Reads the TextBox on the TTXInfoValueTextBox object, not on the pooled
        // _ttxInfoValueTextBox container.
        var textBox = TTXInfoValueTextBox.GetComponent<TextBox>();

        textBox.TextParamList.Clear();

        // Format "#,0" gives a rounded whole number with group separators: 12345.6 becomes 12,346
        // under an English culture.
        textBox.TextParamList.Add(bestScore.ToString("#,0"));
        textBox.TextParamList.Add(Strings.Get(maxDifficultyTextID));
        // StarsCount is read only when Init creates the star icons.
        StarsCount = maxStarsForMission;
    }

    private List<Vector3> CalculateIconsPositions(float xOffset, float yOffset, float iconMargin)
    {
        var pos = new List<Vector3>();
        // Spacing uses the full-star image width for both icon kinds.
        var starWidth = IconStars.GetComponent<ImageObject>().UvCoordinates.width;
        var lineOffset = yOffset;

        // Three slots centred on xOffset: with width 40 and margin 6 around x 160, they sit at
        // 114, 160 and 206.
        pos.Add( new Vector3(-starWidth - iconMargin + xOffset, lineOffset, 0));        
        pos.Add( new Vector3(xOffset, lineOffset, 0));        
        pos.Add( new Vector3(starWidth + iconMargin + xOffset, lineOffset, 0));
        return pos;        

    }
    
}
