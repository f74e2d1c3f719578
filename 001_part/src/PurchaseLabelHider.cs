/*
 * Destroys its object at start unless its language matches the current game language.
 */
using UnityEngine;

public class PurchaseLabelHider : MonoBehaviour {
    [SerializeField]
    private Lang LabelLanguage;

    private void Start() {
        if (LabelLanguage != Strings.Language) {
            Destroy(gameObject);
        }
    }
}
