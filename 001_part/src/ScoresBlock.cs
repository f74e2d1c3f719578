/*
 * Shows the end-of-game score table from pooled containers: a background, a caption, a key column
 * and a value column. WakeUp builds the table through show, and Hibernate releases it through
 * hide. The value column is one multi-line text listing the unit, money, tech and rank scores, the
 * difficulty multiplier and the multiplied total.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

public class ScoresBlock : ContainerComponent {
    public GameObject backgroundPrefab;
    public GameObject captionPrefab;
    public GameObject keyPrefab;
    public GameObject valuePrefab;

    public Vector2 backgroundPosition = Vector2.zero;
    public Vector2 captionPosition = Vector2.zero;
    public Vector2 keyPosition = Vector2.zero;
    public Vector2 valuePosition = Vector2.zero;

    private Container background;
    private Container caption;
    private Container key;
    private Container value;

    override public void Init_DontCallMeManually() {

    }

    override public void WakeUp_DontCallMeManually() {
        show();
    }

    override public void Hibernate_DontCallMeManually() {
        hide();
    }

    private void show() {

        if (backgroundPrefab != null) {
            background = ObjectPool.Get(backgroundPrefab);
            background.WakeUp(myTransform, new Vector3(backgroundPosition.x, backgroundPosition.y, 0));
        }

        if (captionPrefab != null) {
            caption = ObjectPool.Get(captionPrefab);
            caption.WakeUp(myTransform, new Vector3(captionPosition.x, captionPosition.y, 0));
        }

        // The key and value columns are built only when both prefabs are set.
        if (keyPrefab != null && valuePrefab != null) {
            float score = 0;
            float total = 0;

            // The multiplier is one plus the score_multiplier of the difficulty entry that matches
            // GamePlay.SelectedDifficult. First throws if no entry matches.
            float scoresMuliplier = 1f + GameSettings.settings.difficulty_list.First(x => { return x.value == GamePlay.SelectedDifficult; }).score_multiplier;


            key = ObjectPool.Get(keyPrefab);
            key.WakeUp(myTransform, new Vector3(keyPosition.x, keyPosition.y, 0));

            value = ObjectPool.Get(valuePrefab);
            value.TextBox.TextParamList = new List<string>();

            string textValue = string.Empty;
            // Each score is truncated toward zero for display, but the running total keeps the
            // fractional parts.
            score = GamePlay.GameScores.getUnitScores();
            total += score;
            textValue += ((int)score).ToString(CultureInfo.InvariantCulture);
            textValue += "\n";

            score = GamePlay.GameScores.getMoneyScores();
            total += score;
            textValue += ((int)score).ToString(CultureInfo.InvariantCulture);
            textValue += "\n";

            score = GamePlay.GameScores.getTechScores();
            total += score;
            textValue += ((int)score).ToString(CultureInfo.InvariantCulture);
            textValue += "\n";

            score = GamePlay.GameScores.getRankScores();
            total += score;
            textValue += ((int)score).ToString(CultureInfo.InvariantCulture);
            textValue += "\n";

            textValue += string.Format("{0:0.00}",scoresMuliplier);
            textValue += "\n";
            

            // Example: scores of 1200, 300, 150 and 50 with a setting of 0.25 give a multiplier of
            // 1.25 and a total of 1700 × 1.25 = 2125. The text lines are then 1200, 300, 150, 50,
            // 1.25 and 2125.
            total = total * scoresMuliplier;
            textValue += ((int)total).ToString(CultureInfo.InvariantCulture);

            value.TextBox.Text = textValue;

            value.WakeUp(myTransform, new Vector3(valuePosition.x, valuePosition.y, 0));
        }
    }

    private void hide() {
        // A prefab left unset never produces a container, so each container is checked before it
        // goes back to the pool.
        if (background != null) {
            background.ReturnToPool();
        }
        if (caption != null) {
            caption.ReturnToPool();
        }
        if (key != null) {
            key.ReturnToPool();
        }
        if (value != null) {
            value.ReturnToPool();
        }
    }

}
