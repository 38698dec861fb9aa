/*
 * Counts quest events toward missions: CheckEvent applies each Quest to the current ordered
 * mission and to every free mission. A sub-mission finishes when doneChecks reaches needChecks,
 * and a mission finishes when all of its sub-missions have. Finishing the current mission adds it
 * to completeMissions, moves past it and any following missions already done, and activates
 * GameController's missionWinWindow. Free missions only have their done flag recomputed and never
 * advance anything.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Missions in order (one current at a time) plus free missions that count all along.
/// Scene: missions and freeMissions filled; text shows the current mission.
/// </summary>
public class MissionController : MonoBehaviour
{
    [Serializable]
    public class SubMission
    {
        public Quest quest;
        public int needChecks;
        public int doneChecks;
    }

    [Serializable]
    public class Mission
    {
        public string name;
        public List<SubMission> subMissions;
        public int doneSubmissions;
        public bool done;
    }

    public List<Mission> missions;
    public List<Mission> freeMissions;
    public List<Mission> completeMissions;
    public int currentMissionNumber;
    public Text text;

    public void CheckEvent(Quest q)
    {
        if (currentMissionNumber < missions.Count)
        {
            Mission m = missions[currentMissionNumber];
            Count(m, q);
            if (!m.done && m.doneSubmissions == m.subMissions.Count)
            {
                m.done = true;
                completeMissions.Add(m);
                // Passing missions.Count lets a whole run of done missions be skipped: from 0,
                // with 1 and 2 already done, it stops at 3.
                SkipcurrentMissionNumber(missions.Count);
                GameController.Instance.missionWinWindow.SetActive(true);
            }
        }
        foreach (Mission m in freeMissions)
        {
            Count(m, q);
            m.done = m.doneSubmissions == m.subMissions.Count;
        }
        UpdateText();
    }

    private void Count(Mission m, Quest q)
    {
        foreach (SubMission sm in m.subMissions)
        {
            // A full sub-mission stops counting, so doneSubmissions rises only once for it; every
            // sub-mission whose quest is q is counted.
            if (sm.quest == q && sm.doneChecks < sm.needChecks)
            {
                sm.doneChecks++;
                if (sm.doneChecks == sm.needChecks)
                {
                    m.doneSubmissions++;
                }
            }
        }
    }

    public void SkipcurrentMissionNumber(int count)
    {
        for (int i = 0; i < count && currentMissionNumber < missions.Count && missions[currentMissionNumber].done; i++)
        {
            currentMissionNumber++;
        }
        UpdateText();
    }

    private void UpdateText()
    {
        if (currentMissionNumber >= missions.Count)
        {
            text.text = string.Empty;
            return;
        }
        Mission m = missions[currentMissionNumber];
        string lines = m.name + " " + m.doneSubmissions + "/" + m.subMissions.Count;
        foreach (SubMission sm in m.subMissions)
        {
            // Quest values print by their enum name, e.g. CollectWood 2/5.
            lines += "\n" + sm.quest + " " + sm.doneChecks + "/" + sm.needChecks;
        }
        text.text = lines;
    }
}
