/*
 * Defines the object model that the XML serialization attributes map onto a configuration document
 * whose root element is "root", holding arrays of buildings, units, skills, achievements,
 * tutorials, difficulties, hints, build tasks and one system block. The serializer fills only the
 * public arrays and plain fields. The caller must then run parse() on the root, which builds the
 * dictionaries marked XmlIgnore and passes the call down to each building, each unit and the
 * system block. Until parse() runs, every parsed_* field and the minKit/maxKit values stay at
 * their defaults.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Xml;

[XmlRoot("root")]
public class XmlFileSystemSettings
{
    
    /// <summary>
    /// XmlArrayItem with only a type uses that type's XmlType name, so entries inside building_list
    /// are read from &lt;building&gt; elements; the other lists follow the same pattern.
    /// </summary>
    [XmlArray, XmlArrayItem(typeof(XmlBuilding))]
    public XmlBuilding[] building_list;

    [XmlArray, XmlArrayItem(typeof(XmlUnit))]
    public XmlUnit[] unit_list;

    [XmlArray, XmlArrayItem(typeof(XmlSkill))]
    public XmlSkill[] skill_list;

    [XmlArray, XmlArrayItem(typeof(XmlAchievement))]
    public XmlAchievement[] achievement_list;

    [XmlArray, XmlArrayItem(typeof(XmlTutorial))]
    public XmlTutorial[] tutorial_list;

    [XmlArray, XmlArrayItem(typeof(XmlDifficulty))]
    public XmlDifficulty[] difficulty_list;

    [XmlArray, XmlArrayItem(typeof(XmlHint))]
    public XmlHint[] hints_list;

    [XmlArray, XmlArrayItem(typeof(XmlBuildTask))]
    public XmlBuildTask[] build_task_list;

    [XmlElement]
    public XmlSystem system;

    /// <summary>
    /// The fields marked XmlIgnore are never read from XML; parse() fills them as lookup tables
    /// keyed by enum value or index.
    /// </summary>
    [XmlIgnore]
    public Dictionary<XmlTagsUnitType, XmlBuilding> parsed_building_list;

    [XmlIgnore]
    public Dictionary<XmlTagsUnitType, XmlUnit> parsed_unit_list;

    [XmlIgnore]
    public Dictionary<AchievementType, XmlAchievement> parsed_achievement_list;

    [XmlIgnore]
    public Dictionary<SkillTitle, XmlSkill> parsed_skill_list;

    [XmlIgnore]
    public Dictionary<TutorialEvents, XmlTutorial> parsed_tutorial_list;

    [XmlIgnore]
    public Dictionary<int, XmlBuildTask> parsed_build_task_list;    

    public XmlFileSystemSettings() {
    }
    
    /// <summary>
    /// Every list array and system must be present before this call, since each loop reads Length
    /// and the last step calls system.parse(); null entries inside an array are skipped. The
    /// dictionaries are rebuilt on each call.
    /// </summary>
    public void parse() {
        parsed_building_list = new Dictionary<XmlTagsUnitType, XmlBuilding>();
        parsed_unit_list = new Dictionary<XmlTagsUnitType, XmlUnit>();
        parsed_achievement_list = new Dictionary<AchievementType, XmlAchievement>();
        parsed_skill_list = new Dictionary<SkillTitle, XmlSkill>();
        parsed_tutorial_list = new Dictionary<TutorialEvents, XmlTutorial>();
        parsed_build_task_list = new Dictionary<int, XmlBuildTask>();

        // Enum.Parse matches the title string against the member names case-sensitively and throws
        // ArgumentException if nothing matches, and Dictionary.Add throws if two entries give the
        // same key. For example, two buildings both titled with the same name would stop parsing
        // at the second.
        for (int i = 0; i < building_list.Length; i++) {
            if (building_list[i] != null) {
                // Runs the building's own parse before indexing it, so kit tables and min/max
                // levels are ready for anyone who looks up the building.
                building_list[i].parse();
                parsed_building_list.Add((XmlTagsUnitType)Enum.Parse(typeof(XmlTagsUnitType), building_list[i].title), building_list[i]);
            }
        }

        for (int i = 0; i < unit_list.Length; i++) {
            if (unit_list[i] != null) {
                unit_list[i].parse();
                parsed_unit_list.Add((XmlTagsUnitType)Enum.Parse(typeof(XmlTagsUnitType), unit_list[i].title), unit_list[i]);

            }
        }

        for (int i = 0; i < achievement_list.Length; i++) {
            if (achievement_list[i] != null) {
                // Achievements and skills are only indexed by their parsed title; they have no
                // parse step of their own.
                parsed_achievement_list.Add((AchievementType)Enum.Parse(typeof(AchievementType), achievement_list[i].title), achievement_list[i]);
            }
        }

        for (int i = 0; i < skill_list.Length; i++) {
            if (skill_list[i] != null) {
                parsed_skill_list.Add((SkillTitle)Enum.Parse(typeof(SkillTitle), skill_list[i].title), skill_list[i]);
            }
        }

        for (int i = 0; i < tutorial_list.Length; i++) {
            if (tutorial_list[i] != null) {
                // The tutorial title is already deserialized as a TutorialEvents value, so no
                // Enum.Parse is needed here.
                parsed_tutorial_list.Add(tutorial_list[i].title, tutorial_list[i]);
            }
        }

        for (int i = 0; i < build_task_list.Length; i++) {
            if (build_task_list[i] != null) {
                // Build tasks are keyed by their integer index, so each index must be unique.
                parsed_build_task_list.Add(build_task_list[i].index, build_task_list[i]);
            }
        }

        system.parse();
    }
}

[XmlType("building")]
public class XmlBuilding
{
    [XmlElement]
    public string title;

    [XmlElement]
    public string landscapes;

    [XmlElement]
    public float expmult;

    [XmlElement]
    public float hp;

    [XmlElement]
    public int title_string_id;

    [XmlElement]
    public int desc_string_id;

    [XmlArray, XmlArrayItem(typeof(XmlBuildingUpgrade))]
    public XmlBuildingUpgrade[] upgrade_list;

    [XmlArray, XmlArrayItem(typeof(XmlBuildingKit))]
    public XmlBuildingKit[] kit_list;

    [XmlIgnore]
    public Dictionary<int, XmlBuildingKit> parsed_kit_list;

    [XmlIgnore]
    public int minKit;

    [XmlIgnore]
    public int maxKit;

    public XmlBuilding() { }

    /// <summary>
    /// When kit_list is absent, nothing is set: parsed_kit_list stays null and minKit/maxKit stay
    /// 0. An empty array gives the default range 1..1.
    /// </summary>
    public void parse() {

        if (kit_list != null) {

            parsed_kit_list = new Dictionary<int, XmlBuildingKit>();

            if (kit_list.Length > 0) {
                // Both bounds start from the first kit, so the else-if is enough. For example,
                // levels 2, 1, 3 give min 1 and then max 3.
                minKit = kit_list[0].level;
                maxKit = kit_list[0].level;
                for (int i = 0; i < kit_list.Length; i++) {
                    // A repeated level makes Add throw, so levels within one building must be
                    // distinct.
                    parsed_kit_list.Add(kit_list[i].level, kit_list[i]);
                    if (kit_list[i].level < minKit) {
                        minKit = kit_list[i].level;
                    } else if (kit_list[i].level > maxKit) {
                        maxKit = kit_list[i].level;
                    }

                    // Converts each kit's raw effect entries into CastableEffect objects as it
                    // goes.
                    kit_list[i].parse();
                }

            } else {
                minKit = 1;
                maxKit = 1;
            }
        }
    }
}

[XmlType("upgrade")]
public class XmlBuildingUpgrade
{
    [XmlElement]
    public XmlTagsUnitType tower;

    [XmlElement]
    public int upgrade_string_id;

    [XmlElement]
    public float cost;

    [XmlElement]
    public float tech;

    public XmlBuildingUpgrade() { }
}

[XmlType("kit")]
public class XmlBuildingKit {
    [XmlElement]
    public int level;

    [XmlElement]
    public int promote_string_id;

    [XmlElement]
    public float cost_upgrade;

    [XmlElement]
    public float cost_promote;

    [XmlElement]
    public float cost;

    [XmlElement]
    public float tech_upgrade;

    [XmlElement]
    public float cooldown;

    [XmlElement]
    public float radius;

    [XmlElement]
    public float hp;

    [XmlElement]
    public float money_bonus;

    [XmlElement]
    public float damage_bonus;

    [XmlElement]
    public float firerate_bonus;

    [XmlArray, XmlArrayItem(typeof(XmlEffect))]
    public XmlEffect[] effect_list;

    [XmlIgnore]
    public CastableEffect[] parsed_effect_list;

    public XmlBuildingKit() { }

    /// <summary>
    /// Stores the result of CastableEffect.deserialize over the raw effect entries, so
    /// parsed_effect_list is only filled after XmlBuilding.parse() has run.
    /// </summary>
    public void parse() {
        this.parsed_effect_list = CastableEffect.deserialize(effect_list);
    }
}

[XmlType("effect")]
public class XmlEffect {
    [XmlElement]
    public string type;

    [XmlElement]
    public float duration;

    [XmlElement]
    public float min;

    [XmlElement]
    public float max;

    public XmlEffect() { }
}

[XmlType("unit")]
public class XmlUnit {
    [XmlElement]
    public string title;

    [XmlElement]
    public float cooldown;

    [XmlElement]
    public float radius;

    [XmlElement]
    public float tech_chance;

    [XmlElement]
    public float tech_limit;

    [XmlArray, XmlArrayItem(typeof(XmlEffect))]
    public XmlEffect[] effect_list;

    /// <summary>
    /// The explicit item name means entries are read from &lt;kit&gt; elements, not from the type's
    /// own name "unit_kit".
    /// </summary>
    [XmlArray, XmlArrayItem("kit", typeof(XmlUnitKit))]
    public XmlUnitKit[] kit_list;

    [XmlIgnore]
    public Dictionary<int, XmlUnitKit> parsed_kit_list;

    [XmlIgnore]
    public int minKit;

    [XmlIgnore]
    public int maxKit;

    public XmlUnit() { }

    /// <summary>
    /// Builds the kit table and level range in the same way as XmlBuilding.parse, including 0/0
    /// with a null table when kit_list is absent and 1..1 when it is empty. Unlike buildings, unit
    /// kits and effect_list are not converted further.
    /// </summary>
    public void parse() {

        if (kit_list != null) {
            parsed_kit_list = new Dictionary<int, XmlUnitKit>();
            if (kit_list.Length > 0) {
                minKit = kit_list[0].level;
                maxKit = kit_list[0].level;
                for (int i = 0; i < kit_list.Length; i++) {
                    parsed_kit_list.Add(kit_list[i].level, kit_list[i]);
                    if (kit_list[i].level < minKit) {
                        minKit = kit_list[i].level;
                    } else if (kit_list[i].level > maxKit) {
                        maxKit = kit_list[i].level;
                    }
                }

            } else {
                minKit = 1;
                maxKit = 1;
            }
        }
    }
}

[XmlType("unit_kit")]
public class XmlUnitKit {
    [XmlElement]
    public int level;

    [XmlElement]
    public float hp;

    [XmlElement]
    public float armor;

    [XmlElement]
    public float ablate;

    [XmlElement]
    public float score;

    [XmlElement]
    public float minmoney;

    [XmlElement]
    public float maxmoney;

    [XmlElement]
    public float mintech;

    [XmlElement]
    public float maxtech;

    /// <summary>
    /// Holds a separate movement speed for each surface: road, plato and water.
    /// </summary>
    [XmlElement]
    public XmlUnitSpeed speed;

    public XmlUnitKit() { }
}

[XmlType("speed")]
public class XmlUnitSpeed {
    [XmlElement]
    public float road;

    [XmlElement]
    public float plato;

    [XmlElement]
    public float water;

    public XmlUnitSpeed() { }
}

[XmlType("skill")]
public class XmlSkill {
    [XmlElement]
    public string type;

    [XmlElement]
    public int row;

    [XmlElement]
    public string title;

    [XmlElement]
    public int title_string_id;

    [XmlElement]
    public int desc_string_id;

    /// <summary>
    /// Items named "kit" override the "skill_kit" type name, and target_list entries are read as
    /// plain strings from &lt;target&gt; elements.
    /// </summary>
    [XmlArray, XmlArrayItem("kit", typeof(XmlSkillKit))]
    public XmlSkillKit[] kit_list;

    [XmlArray, XmlArrayItem("target", typeof(string))]
    public string[] target_list;

    public XmlSkill() { }
}

[XmlType("skill_kit")]
public class XmlSkillKit {
    [XmlElement]
    public int level;

    [XmlElement]
    public float bonus;

    [XmlElement]
    public float radius;

    [XmlElement]
    public float dmg;

    public XmlSkillKit() { }
}

/// <summary>
/// Holds global economy and progression settings, plus tables for experience, skill bonuses, planet
/// bonuses and missions.
/// </summary>
[XmlType("system")]
public class XmlSystem {
    [XmlElement]
    public float starting_money;

    [XmlElement]
    public float price_limit;

    [XmlElement]
    public float price_growth;

    [XmlElement]
    public float sellrate;

    [XmlElement]
    public float tech_limit;

    [XmlElement]
    public int starting_lives;

    [XmlElement]
    public float tech_lifetime;

    [XmlElement] 
    public float achievement_lifetime;

    [XmlArray, XmlArrayItem(typeof(XmlExp))]
    public XmlExp[] exp_list;

    [XmlArray, XmlArrayItem(typeof(XmlSkillBonus))]
    public XmlSkillBonus[] skillbonus_list;

    [XmlArray, XmlArrayItem(typeof(XmlPlanetBonus))]
    public XmlPlanetBonus[] planetbonus_list;

    [XmlArray, XmlArrayItem(typeof(XmlMission))]
    public XmlMission[] mission_list;

    [XmlIgnore]
    public Dictionary<PlanetType, XmlPlanetBonus> parsed_planetbonus_list;

    public XmlSystem() { }

    /// <summary>
    /// Only planet bonuses get a lookup table. Unlike the root parse, there is no null check here,
    /// so every entry must be present and each planet may appear only once, or Add throws.
    /// </summary>
    public void parse() {
        parsed_planetbonus_list = new Dictionary<PlanetType, XmlPlanetBonus>();
        for (int i = 0; i < planetbonus_list.Length; i++) {
            parsed_planetbonus_list.Add(planetbonus_list[i].planet, planetbonus_list[i]);
        }
    }
}

[XmlType("mission")]
public class XmlMission {
    /// <summary>
    /// Enum fields like this are read by matching the element text to a PlanetType member name.
    /// </summary>
    [XmlElement]
    public PlanetType planet;

    [XmlElement]
    public int code;

    [XmlElement]
    public int stars_req;

    [XmlElement]
    public int title_string_id;

    [XmlElement]
    public int desc_string_id;

    [XmlElement]
    public int iphone_desc_string_id;

    [XmlElement]
    public int hint_string_id;

    [XmlElement]
    public XmlMissionTarget task;

    public XmlMission() { }
}

/// <summary>
/// Each entry pairs a spent amount with the bonus it grants; the entries are kept as a plain array
/// with no lookup.
/// </summary>
[XmlType("skillbonus")]
public class XmlSkillBonus {
    [XmlElement]
    public int spent;

    [XmlElement]
    public float bonus;

    public XmlSkillBonus() { }
}

[XmlType("exp")]
public class XmlExp {
    [XmlElement]
    public int level;

    [XmlElement]
    public float value;

    public XmlExp() { }
}

/// <summary>
/// Ties a planet to a CastableEffectType target and a bonus value; the system block indexes these
/// by planet.
/// </summary>
[XmlType("planetbonus")]
public class XmlPlanetBonus {
    [XmlElement]
    public PlanetType planet;

    [XmlElement]
    public CastableEffectType target;

    [XmlElement]
    public float bonus;

    [XmlElement]
    public int title_string_id;

    public XmlPlanetBonus() { }
}

[XmlType("achievement")]
public class XmlAchievement {

    [XmlElement]
    public string title;

    [XmlElement]
    public float value;

    [XmlElement]
    public int title_string_id;

    [XmlElement]
    public int desc_string_id;

    public XmlAchievement() { }
}

[XmlType("tutorial")]
public class XmlTutorial {

    [XmlElement]
    public TutorialEvents title;

    [XmlElement] 
    public int message_string_id;

    public XmlTutorial() { }
}

/// <summary>
/// Gives each DifficultyType a score multiplier and a damage bonus for each planet, kept as an
/// unindexed array.
/// </summary>
[XmlType("difficulty")]
public class XmlDifficulty {
    [XmlElement]
    public DifficultyType value;

    [XmlElement]
    public int title_string_id;

    [XmlElement]
    public float score_multiplier;

    [XmlArray, XmlArrayItem(typeof(XmlPlanetDifficulty))] 
    public XmlPlanetDifficulty[] planet_difficulty_list;

    public XmlDifficulty() { }
}

[XmlType("planet_difficulty")]
public class XmlPlanetDifficulty {
    [XmlElement]
    public PlanetType planet;

    [XmlElement]
    public float damage_bonus;

    public XmlPlanetDifficulty() { }
}

[XmlType("hint")]
public class XmlHint {
    [XmlElement]
    public int hint_string_id;

    public XmlHint() { }
}

/// <summary>
/// index is the key for the root's build task table; target_tower_list names the tower types the
/// task refers to.
/// </summary>
[XmlType("build_task")]
public class XmlBuildTask {
    [XmlElement]
    public int index;
    
    [XmlElement]
    public int target_tower_rank;

    [XmlArray, XmlArrayItem(typeof(XmlBuildPlaceKitTower))]
    public XmlBuildPlaceKitTower[] target_tower_list;

    public XmlBuildTask() { }
}

/// <summary>
/// The XmlType name means entries in target_tower_list are read from &lt;tower&gt; elements, each
/// holding an XmlTagsUnitType title.
/// </summary>
[XmlType("tower")]
public class XmlBuildPlaceKitTower {
    [XmlElement]
    public XmlTagsUnitType title;
    
    public XmlBuildPlaceKitTower() { }
}
