/*
 * Builds one tile of the skills grid for a priority and a list of targets. The tile reads its
 * level, type and title from GamePlay.SkillManager and shows the skill's image cut from a sprite
 * sheet, a tinted blink overlay, level lamps, and either up/down buttons with a background or an
 * arrow. Init takes the reusable pooled parts once, WakeUp lays everything out each time the tile
 * is shown, and Hibernate puts it away. ChangeSkill, driven by the up/down buttons, keeps the
 * lamps in step with the level and, for combo skills, mirrors them onto the skipped tiles through
 * the list shared by SkillsBlock.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;


public class SkillBlock: ContainerComponent
{
    /// <summary>
    /// Number of lamps fetched in Init; ButtonLampSkills needs at least this many prefabs, and any
    /// beyond the third are not used.
    /// </summary>
    private const int LampSkillsCount = 3;
    /// <summary>
    /// Horizontal step between lamps: from the base x of -51, the lamps sit at -51, -27 and -3.
    /// </summary>
    private const float ButtonLampAmplitude = 24f;

    /// <summary>
    /// Pairs a target and skill type with the corner of its 96-pixel cell in the sprite sheet and
    /// the blink tint used for that target.
    /// </summary>
    private class SkillImageCoordinates
    {
        public SkillImageCoordinates(SkillTarget target, SkillType type, float x, float y, Color color)
        {
            this.Target = target;
            this.Type = type;
            this.X = x;
            this.Y = y;
            this.BlinkColor = color;
        }

        public SkillTarget Target { get; private set; }
        public SkillType Type { get; private set; }
        public Color BlinkColor { get; private set; }
        public float X { get; private set; }
        public float Y { get; private set; }
    }
    
    
    /// <summary>
    /// Gap between grid tiles, copied in by SkillsBlock; it is used to widen a combo background
    /// across three tiles.
    /// </summary>
    public float Spacing;
    /// <summary>
    /// The first target picks the image entry; combo tiles in the Budgeting row hold Kinetic,
    /// Explosive and Energy together.
    /// </summary>
    public List<SkillTarget> SkillTargets;
    public SkillPriority SkillPriority;
    public GameObject ArrowText;
    public GameObject BlinkPrefab;
    public GameObject ImagePrefab;
    public GameObject BackgroundPrefab;
    public GameObject ButtonSkillUp;
    public GameObject ButtonSkillDown;
    public GameObject[] ButtonLampSkills;
    public GameObject ButtonShowDescr;
    public GameObject DescrTextBox;
    public Vector2 SkillOffset = Vector2.zero;
    public Vector3 BackgroundSize = new Vector3(181f, 181f);
    public Vector3 BlinkSize;
    public Vector3 ArrowPosition;
    public float Scale = 1.0f;
    public float BlinkDuration = 1f;
    /// <summary>
    /// All tiles of the grid, shared by reference from SkillsBlock, with indexInSkillBlockList
    /// giving this tile's place in it; ChangeSkill reaches the skipped tiles through this list.
    /// </summary>
    public List<Container> skillBlockList;
    public int indexInSkillBlockList;

    private SkillLevel _skillLevel;
    private SkillType _skillType;
    private SkillTitle _title;

    private Container _buttonSkillUp;
    private Container _buttonSkillDown;
    private Container _buttonShowDescr;
    private Container _textBox;
    private Container _background;
    private Container _image;
    private Container _blink;
    private Container _arrow;
    private List<Container> _buttonLampSkillsList;
    private List<ButtonLampSkill> _btnLampSkillList;
    private readonly Vector3 _imageOffset = new Vector3(-28, 9);
    private readonly Vector2 _buttonSkillUpPosition = new Vector2(47, 32);
    private readonly Vector2 _buttonSkillDownPosition = new Vector2(47, -32);
    private readonly Vector2 _buttonLampSkillsPosition = new Vector2(-51, -49);
    private readonly Vector2 _buttonShowDescrPosition = new Vector2(-25, 9);
    private static Color _kineticColor = new Color(0.6f,1,0,1f);
    private static Color _rocketColor = new Color(0.8f,0.2f,0,1f);
    private static Color _dispulsColor = new Color(0,0.8f,1f,1f);
    private static Color _radarColor = new Color(1,1,0.4f,1f);
    private static Color _baseColor = new Color(1,1,1,1f);
    /// <summary>
    /// Shared by every tile and never reset, so consecutive combo tiles, in the order they wake,
    /// take the three combo images in turn, and the count carries over between wake-ups.
    /// </summary>
    private static int _comboCounter = 0;

    /// <summary>
    /// One column of cells per target and one row per skill slot. WakeUp takes the first entry
    /// whose type and target match the tile.
    /// </summary>
    private readonly static List<SkillImageCoordinates> _skillImageCoordinates = new List<SkillImageCoordinates>()
    {
        new SkillImageCoordinates(SkillTarget.Kinetic, SkillType.Damage, 0, 96, _kineticColor),
        new SkillImageCoordinates(SkillTarget.Kinetic, SkillType.Combo, 0, 192, _kineticColor),
        new SkillImageCoordinates(SkillTarget.Kinetic, SkillType.Radius, 0, 288, _kineticColor),
        new SkillImageCoordinates(SkillTarget.Kinetic, SkillType.IgnoreArmor, 0, 384, _kineticColor),

        new SkillImageCoordinates(SkillTarget.Explosive, SkillType.Damage, 96, 96, _rocketColor),
        new SkillImageCoordinates(SkillTarget.Explosive, SkillType.Combo, 96, 192, _rocketColor),
        new SkillImageCoordinates(SkillTarget.Explosive, SkillType.Radius, 96, 288, _rocketColor),
        new SkillImageCoordinates(SkillTarget.Explosive, SkillType.RadiusExplosion, 96, 384, _rocketColor),

        new SkillImageCoordinates(SkillTarget.Energy, SkillType.Damage, 192, 96, _dispulsColor),
        new SkillImageCoordinates(SkillTarget.Energy, SkillType.Combo, 192, 192, _dispulsColor),
        new SkillImageCoordinates(SkillTarget.Energy, SkillType.Radius, 192, 288, _dispulsColor),
        new SkillImageCoordinates(SkillTarget.Energy, SkillType.Vulnerability, 192, 384, _dispulsColor),

        new SkillImageCoordinates(SkillTarget.Radar, SkillType.BonusMoney, 288, 96, _radarColor),
        new SkillImageCoordinates(SkillTarget.Radar, SkillType.BonusTech, 288, 192, _radarColor),
        new SkillImageCoordinates(SkillTarget.Radar, SkillType.Radius, 288, 288, _radarColor),
        new SkillImageCoordinates(SkillTarget.Radar, SkillType.BuffRadar, 288, 384, _radarColor),

        new SkillImageCoordinates(SkillTarget.Base, SkillType.Radius, 384, 96, _baseColor),
        new SkillImageCoordinates(SkillTarget.Base, SkillType.HealBase, 384, 192, _baseColor),
        new SkillImageCoordinates(SkillTarget.Base, SkillType.BuffBase, 384, 288, _baseColor),
        new SkillImageCoordinates(SkillTarget.Base, SkillType.Frenzy, 384, 384, _baseColor)
    };

    /// <summary>
    /// Handed out in order by _comboCounter, so combo tiles that share Kinetic as their first
    /// target still show different images.
    /// </summary>
    private readonly static List<SkillImageCoordinates> _comboSkillImages = new List<SkillImageCoordinates>()
    {
        new SkillImageCoordinates(SkillTarget.Kinetic, SkillType.Combo, 0, 192, _kineticColor),
        new SkillImageCoordinates(SkillTarget.Explosive, SkillType.Combo, 96, 192, _rocketColor),
        new SkillImageCoordinates(SkillTarget.Energy, SkillType.Combo, 192, 192, _dispulsColor),
    };

    /// <summary>
    /// The buttons, background and lamps are fetched once here and reused on every wake-up;
    /// Hibernate only disables them. A part whose prefab is unset stays null.
    /// </summary>
    public override void Init_DontCallMeManually ()
    {
        if(ButtonSkillUp!=null)
            _buttonSkillUp = ObjectPool.Get(ButtonSkillUp);
        if(ButtonSkillDown!=null)
            _buttonSkillDown = ObjectPool.Get(ButtonSkillDown);
        if(BackgroundPrefab!=null)
            _background = ObjectPool.Get(BackgroundPrefab);
        if(ButtonLampSkills!=null)
        {
            _buttonLampSkillsList = new List<Container>();
            for(int i=0; i<LampSkillsCount; i++)
                _buttonLampSkillsList.Add(ObjectPool.Get(ButtonLampSkills[i]));
        }
        if(ButtonShowDescr!=null)
            _buttonShowDescr = ObjectPool.Get(ButtonShowDescr);
        
    }
    
    /// <summary>
    /// Builds a new Skill from the cached level and type, so it is only as current as the last
    /// WakeUp or ChangeSkill; ButtonSkills passes it to SkillManager.IsAllowed.
    /// </summary>
    public Skill GetSkill()
    {
        return new Skill() { cost = Const.skillCost, level = _skillLevel, priority = SkillPriority, targets = SkillTargets, type = _skillType };
    }
    
    /// <summary>
    /// Looks up the description string id by this tile's title in the parsed settings and raises
    /// the event only when it has subscribers.
    /// </summary>
    public void ShowDescription()
    {
        if(EventManager.ShowGameDescription!=null)
        EventManager.ShowGameDescription(GameSettings.settings.parsed_skill_list[_title].desc_string_id);
    }
    
    public void HideDescription()
    {
        if(EventManager.HideGameDescription!=null)
            EventManager.HideGameDescription();
    }
    
    public override void WakeUp_DontCallMeManually ()
    
    {
        // These are read again on every wake-up, so a tile reused from the pool shows current
        // values.
        _skillLevel = GamePlay.SkillManager.GetSkillLevel(SkillPriority, SkillTargets);
        _skillType = GamePlay.SkillManager.GetSkillType(SkillPriority, SkillTargets);
        _title = GamePlay.SkillManager.GetSkillTitle(SkillPriority, SkillTargets);
        
        _buttonShowDescr.WakeUp(myTransform, _buttonShowDescrPosition);
        
        // Lamp i sits at x -51 + 24*i, y -49: for example, lamp 2 is at (-3, -49).
        for(int i=0; i<_buttonLampSkillsList.Count; i++)
        {
            _buttonLampSkillsList[i].WakeUp(myTransform, new Vector3(_buttonLampSkillsPosition.x+ButtonLampAmplitude*i, _buttonLampSkillsPosition.y, 0));
           
        }
        
        // Only the first target is matched. For a combo tile holding Kinetic, Explosive and
        // Energy, that gives the Kinetic combo entry, which the branch below replaces.
        var imageCoordinates = _skillImageCoordinates.FirstOrDefault(x => x.Type == _skillType && x.Target == SkillTargets.First());
        
        if(imageCoordinates!=null)
        {
            if(imageCoordinates.Type == SkillType.Combo)
            {
                // A counter of 0, 1 or 2 picks the Kinetic, Explosive or Energy combo image; after
                // 2 it wraps back to 0.
                imageCoordinates = _comboSkillImages[_comboCounter];
                _comboCounter++;
                _comboCounter%=_comboSkillImages.Count;
            }
                // UV is written onto the prefab itself before pooling, so a new instance picks it
                // up; an instance the pool hands back again is given it as well.
                ImageObject image = ImagePrefab.GetComponent<ImageObject>();
                
                image.UvCoordinates.x = imageCoordinates.X;
                image.UvCoordinates.y = imageCoordinates.Y;
                image.UvCoordinates.width = 96f;
                image.UvCoordinates.height = 96f;
                _image = ObjectPool.Get(ImagePrefab);
                _image.ImageObject.SetSpriteParameters(imageCoordinates.X, imageCoordinates.Y, 96f, 96f);
                // The 96-pixel cell is drawn at 72 by 72.
                _image.ImageObject.SetImageSize(new Vector2(72f, 72f));
                _image.WakeUp(myTransform, _imageOffset);
            
        }
        // The overlay sits over the image, tinted with the entry's colour, and plays once per
        // Blink call instead of looping.
        if(BlinkPrefab!=null)
        {
            _blink = ObjectPool.Get(BlinkPrefab);
            _blink.Image.SetImageSize(BlinkSize);
            _blink.WakeUp(myTransform, _imageOffset);
            _blink.Image.Blinker.BlinkDuration = BlinkDuration;
            _blink.Image.Blinker.Looped = false;
            // Uses imageCoordinates without a null check, so a blink prefab needs a matching image entry.
            _blink.ImageObject.SetColor(imageCoordinates.BlinkColor);
            // 0.1 s after wake-up the overlay fades to zero over another 0.1 s.
            StartCoroutine(ResetSkillColor());
        }
        
        // Tiles listed in Const.skippedSkillBlockIndeces get no up/down buttons or background,
        // only the arrow when one is set; all other tiles are the editable ones.
        if(Const.skippedSkillBlockIndeces.FindAll(x=>x==indexInSkillBlockList).Count == 0)
        {
            _buttonSkillUp.WakeUp(myTransform, _buttonSkillUpPosition);
            _buttonSkillDown.WakeUp(myTransform, _buttonSkillDownPosition);
            if(_background!=null)
            {
                // A combo background covers three tiles and the two gaps between them: with
                // 181-pixel tiles and spacing 5 it is 181*3 + 5*2 = 553 wide, and it is placed at
                // SkillOffset instead of on the tile's centre.
                if(imageCoordinates.Type == SkillType.Combo)
                {
                    _background.Image.SetImageSize(new Vector2(BackgroundSize.x*3+Spacing*2, BackgroundSize.y));
                    _background.WakeUp(myTransform, SkillOffset);
                }
                else
                {
                    _background.Image.SetImageSize(BackgroundSize);
                    _background.WakeUp(myTransform, Vector3.zero);
                }
                
            }
        }
        else if(ArrowText!=null)
        {
            _arrow = ObjectPool.Get(ArrowText);
            _arrow.WakeUp(myTransform, ArrowPosition);
            
        }
      

        
        SetSkillsValue();
        
       // The lamps are collected from the children after they have woken, and the index-based
       // lighting below and in ChangeSkill relies on the order in which they are returned.
       _btnLampSkillList = new List<ButtonLampSkill>(GetComponentsInChildren<ButtonLampSkill>());
        
        // Presses the first level-many lamps: at level 2, lamps 0 and 1 are pressed; at level 0,
        // none.
        _btnLampSkillList.FindAll(x=>_btnLampSkillList.IndexOf(x) < (int)_skillLevel).ForEach(x=>x.Press());
        
        
       // A Scale of 1 leaves the transform's scale untouched.
       if(Scale!=1.0f)
            myTransform.localScale = Scale * Vector3.one;     
    }
    
    IEnumerator ResetSkillColor()
    {
        yield return new WaitForSeconds(0.1f);
        _blink.ImageObject.Fader.Fade(0, 0.1f);
    }
    
    /// <summary>
    /// Does nothing for a tile without a blink prefab. Otherwise it stops the current blink before
    /// starting a new one, timed by real time, which keeps running when Time.timeScale is zero.
    /// </summary>
    public void Blink()
    {
        if(_blink==null)
            return;
        _blink.Image.Blinker.StopBlink(0);
        _blink.Image.Blinker.Blink(Time.realtimeSinceStartup);
    }

    /// <summary>
    /// Read by the combo tile's ChangeSkill to press lamps on other tiles; it stays null until this
    /// tile has woken once.
    /// </summary>
    public List<ButtonLampSkill> BtnLampSkillsList
    {
        get
        {
            return _btnLampSkillList;
        }
    }
    
    /// <summary>
    /// Pooled parts are only disabled and kept for the next wake-up; the image, blink and arrow go
    /// back to the pool and are fetched again.
    /// </summary>
    public override void Hibernate_DontCallMeManually ()
    {
        if(_buttonSkillUp!=null)
            _buttonSkillUp.Disable();
        if(_buttonSkillDown!=null)
            _buttonSkillDown.Disable();
        if(_buttonLampSkillsList!=null)
            _buttonLampSkillsList.ForEach(x=>x.Disable());
        if(_background!=null)
            _background.Disable();
        if(_image!=null)
        {
            _image.ReturnToPool();
            _image = null;
        }
        if(_blink!=null)
        {
            _blink.ReturnToPool();
            _blink = null;
        }
        if(_arrow!=null)
        {
            _arrow.ReturnToPool();
            _arrow = null;
        }
    }
    
    private void SetSkillsValue()
    {
        
        
    }
    
    /// <summary>
    /// The skill manager decides whether the level moves by one. Only when it agrees is the level
    /// read again and a lamp pressed.
    /// </summary>
    public void ChangeSkill(ButtonSkillType buttonSkillType)
    {
        if(buttonSkillType == ButtonSkillType.Up)
        { 
            if(GamePlay.SkillManager.UpgradeSkill(SkillPriority, SkillTargets))
            {
                _skillLevel = GamePlay.SkillManager.GetSkillLevel(SkillPriority, SkillTargets);
                // After an upgrade to level L, the lamp at index L-1 is pressed; for example,
                // reaching level 3 presses lamp 2.
                _btnLampSkillList[(int)_skillLevel-1].Press();
                
                if(_skillType==SkillType.Combo)
                {
                    // The skipped tiles have no buttons of their own, so the combo's new level is
                    // pressed onto each of them; x indexes the shared grid list.
                    Const.skippedSkillBlockIndeces.ForEach(x=>
                        skillBlockList[x].myTransform.GetComponent<SkillBlock>().BtnLampSkillsList[(int)_skillLevel-1].Press());
                }
            }
        }
        else
        {
            if(GamePlay.SkillManager.DegradeSkill(SkillPriority, SkillTargets))
            {
            _skillLevel = GamePlay.SkillManager.GetSkillLevel(SkillPriority, SkillTargets);
             // After a downgrade from L to L-1, the lamp at index L-1 is pressed, the same lamp
             // that was pressed when L was reached: going from 3 to 2 presses lamp 2.
             _btnLampSkillList[(int)_skillLevel].Press();
                if(_skillType==SkillType.Combo)
                {
                    Const.skippedSkillBlockIndeces.ForEach(x=>
                        skillBlockList[x].myTransform.GetComponent<SkillBlock>().BtnLampSkillsList[(int)_skillLevel].Press());
                }
            }
        }
        
    }
}
