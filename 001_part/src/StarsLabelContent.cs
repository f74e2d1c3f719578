/*
 * Shows the player's collected stars as "total/max" text next to a star icon; both are taken from
 * the pool at wake-up and returned at hibernation. The children are woken before the base wake-up
 * and returned before the base hibernate.
 */
using UnityEngine;

public class StarsLabelContent : FadeableContainerComponent
{

    [SerializeField]
    private GameObject _textBoxPrefab;

    [SerializeField]
    private GameObject _iconStarsPrefab;

    [SerializeField]
    private Vector2 _textBoxOffset = Vector2.zero;

    [SerializeField]
    private Vector2 _iconOffset = Vector2.zero;

    private Container _textBox;
    private Container _starsIcon;

    public override void WakeUp_DontCallMeManually()
    {
        if (_textBoxPrefab != null)
        {
            _textBox = ObjectPool.Get(_textBoxPrefab);
            // The text is rebuilt at each wake-up, e.g. 12 of 45 stars gives "12/45".
            _textBox.TextBox.Text = string.Format("{0}/{1}", GamePlay.GameProgress.GetTotalStars(), GamePlay.GameProgress.GetMaxStars());
            _textBox.WakeUp(myTransform, _textBoxOffset);
        }

        if (_iconStarsPrefab != null)
        {
            _starsIcon = ObjectPool.Get(_iconStarsPrefab);
            _starsIcon.WakeUp(myTransform, _iconOffset);
        }

        base.WakeUp_DontCallMeManually();
    }

    /// <summary>
    /// Each field is nulled after its object is returned, so a repeated hibernate does not return
    /// the same object twice.
    /// </summary>
    public override void Hibernate_DontCallMeManually()
    {
        if (_textBox != null)
        {
            _textBox.ReturnToPool();
            _textBox = null;
        }

        if (_starsIcon != null)
        {
            _starsIcon.ReturnToPool(); 
            _starsIcon = null;
        }

        base.Hibernate_DontCallMeManually();
    }
}
