/*
 * Builds the end-of-mission window from prefab lists chosen by the game result. PostWakeUp picks
 * the win or the lose lists. CreateElements fetches and parents one pooled container per non-null
 * prefab and binds its button to this menu, ArrangeElements places them by index, and Hibernate
 * returns them all. OnMenuShow adjusts the transform for the iPhone build and raises
 * onMenuEndMission.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public sealed class MenuEndMission : MenuBase {
    public GameObject[] winPrefabs;
    public GameObject[] loosePrefabs;

    public Vector2[] winPositions;
    public Vector2[] loosePositions;
    
    /// <summary>
    /// Containers made for the current result, kept in creation order, which ArrangeElements and
    /// DestroyElements rely on.
    /// </summary>
    private List<Container> _createdElements = new List<Container>();

    protected override void PostWakeUp() {
        base.PostWakeUp();

        MenuBase.ClearBlockingMenus();

        if (GamePlay.State == GameState.Win) {
            ShowWinScreen();
        } else if (GamePlay.State == GameState.Loose) {
            ShowLoseScreen();
        } else {
            Debug.LogWarning("Invalid GamePlay.State. Displaying empty window");
        }
    }

    public override void Hibernate_DontCallMeManually() {
        DestroyElements();

        base.Hibernate_DontCallMeManually();
    }

    protected override void OnMenuShow() {
        base.OnMenuShow();

        if (Main.IsIphoneVersion) {
            CorrectTransformForIPhone();
        }

        if (EventManager.onMenuEndMission != null) {
            EventManager.onMenuEndMission();
        }
    }

    override public void Command(Hashtable args) {
    }

    private void CorrectTransformForIPhone() {
        myTransform.localPosition = new Vector3(512f, 332f);
        //additional scale check
        const float scale = 0.75f;
        // Scaling happens only while the scale is still exactly one, so showing the menu again
        // does not shrink it a second time.
        if (myTransform.localScale == Vector3.one) {
            myTransform.localScale = Vector3.one * scale;
            Const.ScaleChildren(1f, myTransform, myTransform);
        }
    }

    private void ShowWinScreen() {
        CreateElements(winPrefabs);

        ArrangeElements(winPositions);

        // With three or more stars, the retry button is removed from the win screen.
        if (GamePlay.CalculateStars() >= 3) {
            HideRertyButton();
        }
    }

    private void HideRertyButton() {
        Container btnRetry = null;
        // The first element whose object name contains RETRY, in any letter case, counts as the
        // retry button. It is also removed from the list so that DestroyElements does not return
        // it again.
        foreach (Container item in _createdElements) {
            if (item.myGameObject.name.ToUpper().Contains("RETRY")) {
                btnRetry = item;
                break;
            }
        }

        if (btnRetry != null) {
            btnRetry.ReturnToPool();
            _createdElements.Remove(btnRetry);
        }
    }

    private void ShowLoseScreen() {
        CreateElements(loosePrefabs);

        ArrangeElements(loosePositions);
    }

    private void CreateElements(IEnumerable<GameObject> prefabs) {
        Container container;
        foreach (GameObject prefab in prefabs) {
            if (prefab != null) {
                container = ObjectPool.Get(prefab);
                container.WakeUp(myTransform.gameObject.transform, Vector3.zero);
                if (container.Button != null) {
                    container.Button.SetParentMenu(this);
                }
                _createdElements.Add(container);
            }
        }
    }

    private void ArrangeElements(IEnumerable<Vector2> positions) {
        int index = 0;
        // Position i goes to the i-th created container. Null prefabs create nothing, so positions
        // pair with created elements rather than prefab slots, and surplus positions are ignored.
        foreach (Vector2 item in positions) {
            if (index < _createdElements.Count) {
                _createdElements[index].myTransform.localPosition = item;
            }
            index++;
        }
    }

    private void DestroyElements() {
        foreach (Container item in _createdElements) {
            if (item != null) {
                item.ReturnToPool();
            }
        }
        _createdElements.Clear();
    }
}
