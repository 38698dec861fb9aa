/*
 * Holds skill levels and progress and builds one UI row per skill, whose first trigger spends a
 * skill point. PlayerData feeds health loss, energy spending and starvation into fractional
 * counters that level Health, Stamina and Starve. AddLevel feeds new levels back into
 * PlayerData.ChangeMaxStats. Skill levels also scale food through Get3xValue and loot counts
 * through ModifyLoot.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SkillController : MonoBehaviour
{
    private static SkillController _instance;
    public static SkillController Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<SkillController>();
            }
            return _instance;
        }
    }

    public bool isUseSkill = false;

    [Header("Stats")]
    public int availibleSkills = 0;
    public float healthCounter = 0;
    public float energyCounter = 0;
    public float starveCounter = 0;

    [Header("References")]
    public Text freeSkillsText;
    public Text healthStatText;
    public Text foodStatText;
    public Text energyStatText;
    public Transform skillListContainer;
    public GameObject skillRowPrefab;
    public List<SkillItemGroup> skillItemList;

    [System.Serializable]
    public class Skill
    {
        public string name;
        public Skills skillType;
        public Sprite iconImage;
        public Color barColor;
        public int level = 0;
        public int steps = 0;
        [HideInInspector]
        public SkillPrefab prefab;
    }

    [SerializeField]
    public List<Skill> skills;

    /// <summary>
    /// Steps needed to leave each level, indexed by level from 0 to 10.
    /// </summary>
    private int[] stepsCap =
    {
        10,
        15,
        25,
        40,
        60,
        85,
        115,
        150,
        190,
        235,
        285
    };


    /// <summary>
    /// Builds a row per skill. The trailing AddHealth, AddEnergy and AddStarve calls with 0 only
    /// refresh those bars from the current counters.
    /// </summary>
    void Start()
    {
        for (int i = 0; i < skills.Count; i++)
        {
            var row = Instantiate(skillRowPrefab, skillListContainer);
            row.transform.localScale = Vector3.one;
            var prefab = row.GetComponent<SkillPrefab>();
            prefab.name.text = skills[i].name;
            prefab.id.text = skills[i].level.ToString();
            prefab.icon.sprite = skills[i].iconImage;
            prefab.bar.SetCurrent(skills[i].steps);
            prefab.bar.SetMax(stepsCap[skills[i].level]);
            skills[i].prefab = prefab;

            var skillType = skills[i].skillType;
            // skillType is copied per iteration, so each row's listener adds steps to its own
            // skill. A click spends one point for 10 steps.
            prefab.button.triggers[0].callback.AddListener((data) =>
            {
                if (availibleSkills > 0)
                {
                    availibleSkills -= 1;
                    AddStep(skillType, 10);
                    UpdateInterface();
                }
            });
        }

        AddHealth(0);
        AddEnergy(0);
        AddStarve(0);
      
    }

    /// <summary>
    /// Returns the first group's items for that skill, or null when none matches.
    /// </summary>
    public List<GeneralItem> GetItemListBySkill(Skills skill)
    {
        for (int i = 0; i < skillItemList.Count; i++)
        {
            if (skill == skillItemList[i].skillType)
            {
                return skillItemList[i].items;
            }
        }

        return null;
    }

    public void UpdateInterface()
    {
        freeSkillsText.text = "Skill points: " + availibleSkills.ToString();

        PlayerData playerData = GameController.Instance.playerData;

        // Argument 0 is not referenced by the format, so each line shows only current/max.
        healthStatText.text = string.Format("{1}/{2}", "Health",((int)playerData.healthCurrent).ToString(), playerData.healthMax);
        foodStatText.text = string.Format("{1}/{2}", "Food",((int)playerData.fulnessCurrent).ToString(), playerData.fulnessMax);
        energyStatText.text = string.Format("{1}/{2}", "Energy", ((int)playerData.energyCurrent).ToString(), playerData.energyMax);

        foreach (Skill skill in skills)
        {
            try
            {
                skill.prefab.bar.SetMax(stepsCap[skill.level]);
                skill.prefab.id.text = skill.level.ToString();
                skill.prefab.bar.SetCurrent(skill.steps);
            }
            catch
            {
                // ignored
            }
        }
    }

    /// <summary>
    /// Health and Stamina both raise healthMax by 10, since both pass their value as the first
    /// argument. Starve raises fulnessMax by 10. Other skills change only the level.
    /// </summary>
    private void AddLevel(Skill skill)
    {
        skill.level++;
        
        FlurryTracker.Instance.pSetEventNameKeyVal("Skill", skill.name, skill.level.ToString());
        print(" new level " + skill.skillType+":"+skill.level);
        switch (skill.skillType)
        {
            case Skills.Health:
                GameController.Instance.playerData.ChangeMaxStats(10f, 0f, 0f, 0f, 0f, 0);
                break;
            case Skills.Stamina:
                GameController.Instance.playerData.ChangeMaxStats(10f, 0f, 0f, 0f, 0f, 0);
                break;
            case Skills.Starve:
                GameController.Instance.playerData.ChangeMaxStats(0f, 0f, 0f, 0f, 10f, 0);
                break;
        }
    } 

    /// <summary>
    /// Adds 4 steps from an integer id, and only when isUseSkill is set.
    /// </summary>
    public void AddStep(int skillid)
    {
        if (isUseSkill == false)
        {
            return;
        }

        AddStep((Skills) skillid, 4);
    }

    /// <summary>
    /// Levels up at most once per call and carries the excess. At level 0 with 8 steps, adding 10
    /// gives 18, which becomes level 1 with 8 steps against a cap of 15. From level 10, steps
    /// accumulate without leveling.
    /// </summary>
    public void AddStep(Skills skillType, int steps = 1)
    {
        Skill skill = GetSkill(skillType);

        print("Add steps to " + skillType+": "+steps+"=> "+(skill.steps + steps));
        skill.steps += steps;

        if (skill.level < 10)
        {
            if (skill.steps >= stepsCap[skill.level])
            {
                skill.steps -= stepsCap[skill.level];
                AddLevel(skill);
                skill.prefab.bar.SetMax(stepsCap[skill.level]);
            }
        }

        skill.prefab.bar.SetCurrent(skill.steps);
    }
   
    /// <summary>
    /// The counter holds health lost as a fraction of max, and each 0.25 gives one level. Losing 30
    /// of 100 makes 0.3, which gives a level and leaves 0.05, shown as 5 of 25. Only one level is
    /// taken per call.
    /// </summary>
    public void AddHealth(float v)
    {
        healthCounter += v;

        Skill skill = GetSkill(Skills.Health);
        if (skill == null)
        {
            return;
        }
        if (healthCounter >= 0.25f)
        {
            healthCounter -= 0.25f;
            AddLevel(skill);
        }

        try
        {
            skill.steps = Mathf.FloorToInt(healthCounter * 100f);
            skill.prefab.bar.SetMax(25);
            skill.prefab.bar.SetCurrent(skill.steps);
        }
        catch
        {
            // ignored
        }
    }

    /// <summary>
    /// Same scheme as health, with the counter fed by starvation drift.
    /// </summary>
    public void AddStarve(float v)
    {
        starveCounter += v;
        Skill skill = GetSkill(Skills.Starve);
        if (skill == null)
        {
            return;
        }
        if (starveCounter >= 0.25f)
        {
            starveCounter -= 0.25f;

            AddLevel(skill);
        }

        if (skill.prefab != null)
        {
            try
            {
                skill.steps = Mathf.FloorToInt(starveCounter * 100f);
                skill.prefab.bar.SetMax(25);
                skill.prefab.bar.SetCurrent(skill.steps);
            }
            catch
            {
                // ignored
            }
        }
    }

    /// <summary>
    /// Stamina needs a counter of 1, meaning a full energyMax spent, and shows progress out of 100.
    /// </summary>
    public void AddEnergy(float v)
    {
        energyCounter += v;
        Skill skill = GetSkill(Skills.Stamina);
        if (skill == null)
        {
            return;
        }
        if (energyCounter >= 1)
        {
            energyCounter -= 1;
            AddLevel(skill);
        }

        try
        {
            skill.steps = Mathf.FloorToInt(energyCounter * 100f);
            skill.prefab.bar.SetMax(100);
            skill.prefab.bar.SetCurrent(skill.steps);
        }
        catch
        {
            // ignored
        }
    }

    /// <summary>
    /// 0.33 + 0.067 * (10 - level): level 0 gives 1.0, level 5 gives 0.665, level 10 gives 0.33,
    /// and a missing skill gives 0.
    /// </summary>
    public float Get3xValue(Skills skillType)
    {
        Skill skill = GetSkill(skillType);
        if (skill == null)
        {
            return 0f;
        }

        return 0.33f + 0.067f * (10 - skill.level);
    }

    /// <summary>
    /// Scans from the skill level down, and the first roll under that index's chance sets how many
    /// changes happen. At level 3, a roll under 16 gives 3 changes, otherwise under 32 gives 2,
    /// otherwise under 64 gives 1, and otherwise none. Each change picks a random entry, possibly
    /// the same one again, and shifts its min and max by one.
    /// </summary>
    public void ModifyLoot(List<Loot> loot, Skills skill, bool add = true)
    {
        if (isUseSkill == false)
        {
            return;
        }

        int[] modifyChances =
        {
            0, 64, 32, 16, 8, 4, 2, 1, 0, 0, 0
        };

        int skillLevel = GetSkillLevel(skill);
        int modifyCount = 0;

        for (int i = skillLevel; i >= 0; i--)
        {
            if (Random.Range(0, 100) < modifyChances[i])
            {
                modifyCount = i;
                break;
            }
        }

        for (int i = 0; i < modifyCount; i++)
        {
            var id = Random.Range(0, loot.Count);
            if (add)
            {
                loot[id].minCount += 1;
                loot[id].maxCount += 1;
            }
            else
            {
                loot[id].minCount -= 1;
                loot[id].maxCount -= 1;
            }
        }
    }

    /// <summary>
    /// Returns the first skill of that type, or null.
    /// </summary>
    public Skill GetSkill(Skills skill)
    {
        return skills.Find(obj => (obj.skillType == skill));
    }

    public int GetSkillLevel(Skills skill)
    {
        return GetSkill(skill).level;
    }
}
