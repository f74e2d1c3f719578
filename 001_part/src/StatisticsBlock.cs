/*
 * Lays out end-of-mission statistics as key/value rows of pooled text containers, along with a
 * caption, a background and three star icons. WakeUp calls show, which fetches and positions
 * everything from the mission statistics, and Hibernate calls hide, which returns it to the pool.
 * Rows sit at keyPosition and valuePosition shifted by whole multiples of rowOffset. The
 * favourite-tower row appears only when a tower is known.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

public class StatisticsBlock : ContainerComponent {
    public GameObject backgroundPrefab;
    public GameObject captionPrefab;
    public GameObject keyPrefab;
    public GameObject valuePrefab;
    public GameObject starsIconPrefab;
    public GameObject starsFadedIconPrefab;

    public Vector2 backgroundPosition = Vector2.zero;
    public Vector2 captionPosition = Vector2.zero;
    public Vector2 keyPosition = Vector2.zero;
    public Vector2 valuePosition = Vector2.zero;
    /// <summary>
    /// Step between rows: row k is placed at its base position plus k times this offset.
    /// </summary>
    public Vector2 rowOffset = Vector2.zero;
    /// <summary>
    /// Centre of the three star icons. The outer two sit one icon width plus a margin to either
    /// side.
    /// </summary>
    public Vector2 StarsInitialPosition = Vector2.zero;

    private Container background;
    private Container caption;
    private Container unitsKilledKey;
    private Container unitsKilledValue;
    private Container unitsMissedKey;
    private Container unitsMissedValue;
    private Container moneyEarnedKey;
    private Container moneyEarnedValue;
    private Container favoriteTowerKey;
    private Container favoriteTowerValue;
    /// <summary>
    /// Three entries once show has built the rows: full icons for stars earned and faded ones for
    /// the rest.
    /// </summary>
    private Container[] starIcons;

    override public void Init_DontCallMeManually() {

    }

    override public void WakeUp_DontCallMeManually() {
        show();
    }

    override public void Hibernate_DontCallMeManually() {
        hide();
    }

    private void show() {
        if (captionPrefab != null) {
            caption = ObjectPool.Get(captionPrefab);
            caption.WakeUp(myTransform, new Vector3(captionPosition.x, captionPosition.y,0));
        }

        if (backgroundPrefab != null) {
            background = ObjectPool.Get(backgroundPrefab);
            background.WakeUp(myTransform, new Vector3(backgroundPosition.x, backgroundPosition.y, 0));
        }

        // Everything below, including the star icons, is built only when both the key and value
        // prefabs are set.
        if (keyPrefab != null && valuePrefab != null) {
            unitsKilledKey = ObjectPool.Get(keyPrefab);
            unitsKilledKey.WakeUp(myTransform, new Vector3(keyPosition.x, keyPosition.y, 0));
            // Key rows clear Text and take a StringID. Value rows below instead put the number in
            // Text and set StringID to -1. UpdateText is called after each to refresh the box.
            if (unitsKilledKey.TextBox != null) {
                unitsKilledKey.TextBox.Text = string.Empty;
                unitsKilledKey.TextBox.StringID = 61;
                unitsKilledKey.TextBox.UpdateText();
            }

            unitsKilledValue = ObjectPool.Get(valuePrefab);
            unitsKilledValue.WakeUp(myTransform, new Vector3(valuePosition.x, valuePosition.y, 0));
            if (unitsKilledValue.TextBox != null) {
                unitsKilledValue.TextBox.Text = GamePlay.GameStatistics.missionStatistics.getTotalUnitKillCount().ToString(CultureInfo.InvariantCulture);
                unitsKilledValue.TextBox.StringID = -1;
                unitsKilledValue.TextBox.UpdateText();
            }

            unitsMissedKey = ObjectPool.Get(keyPrefab);
            // Row offset example: keyPosition (0, 0) and rowOffset (0, -40) put the four key rows
            // at y 0, -40, -80 and -120.
            unitsMissedKey.WakeUp(myTransform, new Vector3(keyPosition.x + rowOffset.x, keyPosition.y + rowOffset.y, 0));
            if (unitsMissedKey.TextBox != null) {
                unitsMissedKey.TextBox.Text = string.Empty;
                unitsMissedKey.TextBox.StringID = 62;
                unitsMissedKey.TextBox.UpdateText();
            }

            unitsMissedValue = ObjectPool.Get(valuePrefab);
            unitsMissedValue.WakeUp(myTransform, new Vector3(valuePosition.x + rowOffset.x, valuePosition.y + rowOffset.y, 0));
            if (unitsMissedValue.TextBox != null) {
                unitsMissedValue.TextBox.Text = GamePlay.GameStatistics.missionStatistics.getTotalUnitEnterBaseCount().ToString(CultureInfo.InvariantCulture);
                unitsMissedValue.TextBox.StringID = -1;
                unitsMissedValue.TextBox.UpdateText();
            }

            moneyEarnedKey = ObjectPool.Get(keyPrefab);
            moneyEarnedKey.WakeUp(myTransform, new Vector3(keyPosition.x + rowOffset.x * 2, keyPosition.y + rowOffset.y * 2, 0));
            if (moneyEarnedKey.TextBox != null) {
                moneyEarnedKey.TextBox.Text = string.Empty;
                moneyEarnedKey.TextBox.StringID = 63;
                moneyEarnedKey.TextBox.UpdateText();
            }

            moneyEarnedValue = ObjectPool.Get(valuePrefab);
            moneyEarnedValue.WakeUp(myTransform, new Vector3(valuePosition.x + rowOffset.x * 2, valuePosition.y + rowOffset.y * 2, 0));
            if (moneyEarnedValue.TextBox != null) {
                // moneyDeposit is cast to int, which truncates any fraction toward zero.
                moneyEarnedValue.TextBox.Text = ((int)GamePlay.GameStatistics.missionStatistics.moneyDeposit).ToString(CultureInfo.InvariantCulture);
                moneyEarnedValue.TextBox.StringID = -1;
                moneyEarnedValue.TextBox.UpdateText();
            }

            int winStars = GamePlay.CalculateStars();

            starIcons = new Container[3];
            // The Vector2 start converts to a Vector3 with z set to 0, and 6 is the gap between
            // icons.
            List<Vector3> iconPositions = CalculateIconsPositions(StarsInitialPosition,6);
            for (int i = 0; i < 3; i++) {
                // Example: winStars 2 gives full icons at indexes 0 and 1 and a faded one at 2. A
                // count of 0 or fewer gives three faded icons, and 3 or more gives three full
                // ones.
                if (winStars > i) {
                    starIcons[i] = ObjectPool.Get(starsIconPrefab);
                    starIcons[i].WakeUp(myTransform, iconPositions[i]);
                } else {
                    starIcons[i] = ObjectPool.Get(starsFadedIconPrefab);
                    starIcons[i].WakeUp(myTransform, iconPositions[i]);
                }
            }

            XmlTagsUnitType favoriteTower = GamePlay.GameStatistics.missionStatistics.getFavoriteTower();

            // The fourth row is skipped when getFavoriteTower returns unknown. Its value text
            // comes from the building's title_string_id.
            if (favoriteTower != XmlTagsUnitType.unknown) {
                favoriteTowerKey = ObjectPool.Get(keyPrefab);
                favoriteTowerKey.WakeUp(myTransform, new Vector3(keyPosition.x + rowOffset.x * 3, keyPosition.y + rowOffset.y * 3, 0));

                if (favoriteTowerKey.TextBox != null) {
                    favoriteTowerKey.TextBox.Text = string.Empty;
                    favoriteTowerKey.TextBox.StringID = 64;
                    favoriteTowerKey.TextBox.UpdateText();
                }

                favoriteTowerValue = ObjectPool.Get(valuePrefab);
                favoriteTowerValue.WakeUp(myTransform, new Vector3(valuePosition.x + rowOffset.x * 3, valuePosition.y + rowOffset.y * 3, 0));

                if (favoriteTowerValue.TextBox != null) {
                    favoriteTowerValue.TextBox.Text = string.Empty;
                    favoriteTowerValue.TextBox.StringID = GameSettings.settings.parsed_building_list[favoriteTower].title_string_id;
                    favoriteTowerValue.TextBox.UpdateText();
                }
            }
        }
    }

    private void hide() {
        if (caption != null) {
            caption.ReturnToPool();
        }
        if (background != null) {
            // The background and favourite-tower references are set to null after release. A later
            // hide, following a show that did not create them, then does not return them again.
            background.ReturnToPool();
            background = null;
        }
        
        unitsKilledKey.ReturnToPool();
        unitsKilledValue.ReturnToPool();
        unitsMissedKey.ReturnToPool();
        unitsMissedValue.ReturnToPool();
        moneyEarnedKey.ReturnToPool();
        moneyEarnedValue.ReturnToPool();
        if (favoriteTowerKey != null) {
            favoriteTowerKey.ReturnToPool();
            favoriteTowerKey = null;
        }
        if (favoriteTowerValue != null) {
            favoriteTowerValue.ReturnToPool();
            favoriteTowerValue = null;
        }
        // starIcons stays null until a show builds the rows, so this check covers hiding a block
        // that never had them.
        if (starIcons != null) {
            foreach (Container item in starIcons) {
                item.ReturnToPool();
            }
        }
    }
    //Calculates postions of star icons counting from initialPosition
    //Each next position is x + width + margin
    private List<Vector3> CalculateIconsPositions(Vector3 initialPosition,float iconMargin) {
        List<Vector3> result = new List<Vector3>();

        // The width comes from the star prefab's UvCoordinates. Example: x 100, width 40 and
        // margin 6 give icon x positions of 54, 100 and 146.
        float width = starsIconPrefab.GetComponent<ImageObject>().UvCoordinates.width;
        float y = initialPosition.y;
        float x = initialPosition.x;
        result.Add(new Vector3(x - width - iconMargin, y, 0));
        result.Add(new Vector3(x, y, 0));
        result.Add(new Vector3(x + width + iconMargin, y, 0));
        return result;
    }
}
