/*
 * A skills menu variant that holds its content as one pooled container. On each show the container
 * is placed at a fixed local point, the menu is scaled by _scale and the content fades in. Hiding
 * fades the content out and returns it to the pool after a delay. Escape while MenuSkills is
 * active goes back to missions or planets, following MenuSkills.Preceeder.
 */
using UnityEngine;
using System.Collections;

public class MenuSkillsIPhone:MenuBase
{
    [SerializeField]
    GameObject _menuSkillsContentPrefab;
    Container _menuSkillsContent;
    [SerializeField]
    float _contentFadeTime = 2f;
    [SerializeField]
    float _scale = Const.DefaultIPhoneScale;

    protected override void OnMenuShow ()
    {
        base.OnMenuShow();
        // Content is taken from the pool on every show and returned one second after hide, or
        // here, if the menu is shown again before then.
        StopAllCoroutines();
        if (_menuSkillsContent != null)
        {
            _menuSkillsContent.ReturnToPool();
        }
        _menuSkillsContent = ObjectPool.Get(_menuSkillsContentPrefab);
        _menuSkillsContent.WakeUp(myTransform, new Vector3(695f, 525f));
        FadeableContainerComponent contentFadeComponent = _menuSkillsContent.myGameObject.GetComponent<FadeableContainerComponent>();

        myTransform.localScale = Vector3.one*_scale;

        Const.ScaleChildren(1f, myTransform, myTransform);

        // Opacity is set to zero at once before fading to full over _contentFadeTime, so every
        // show starts from transparent, whatever state a reused instance was left in.
        contentFadeComponent.Fade(0f, 0f);
        contentFadeComponent.Fade(1f, _contentFadeTime);

    }

    protected override void OnMenuHide ()
    {
        // Relies on OnMenuShow having run first, since that is where the content reference is set.
        FadeableContainerComponent contentFadeComponent = _menuSkillsContent.myGameObject.GetComponent<FadeableContainerComponent>();
        contentFadeComponent.Fade(0f, 1f);
        // The fade-out lasts one second, the same as the delay before the content goes back to the
        // pool.
        StartCoroutine(ReturnContentToPoolAfter(1f));
        base.OnMenuHide();
    }

    IEnumerator ReturnContentToPoolAfter(float delay)
    {
        yield return new WaitForSeconds(delay);

        // Clearing the reference tells the next OnMenuShow there is nothing left to return.
        _menuSkillsContent.ReturnToPool();
        _menuSkillsContent = null;

    }

    public override void Command(Hashtable args)
    {
        
    }

    
#region Input Implementation
        
    void Update()
    {
        if(myGUI.IsActiveMenu("MenuSkills"))
        {
            Debug.Log("SKILLS UPDATE");
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                myGUI.HideMenu("MenuSkills");
                if(MenuSkills.Preceeder == MenuSkillsPreceeder.Mission || MenuSkills.Preceeder == MenuSkillsPreceeder.Game)
                    myGUI.ShowMenu("MenuMissions");
                else
                    myGUI.ShowMenu("MenuPlanets");
            }
        }
    }
    
#endregion
}
