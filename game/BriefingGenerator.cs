/*
 * Builds the briefing text for the current mission and queues matching radio lines, once per
 * campaign until Init resets the flags. It uses the mission's own briefing key if one is set, a
 * random base-attacked line for base tasks, or text composed from the first task, the nation and
 * the country.
 */
using UnityEngine;

public class BriefingGenerator : MonoBehaviour
{
    public static bool[] callRadio;

    public static void Init()
    {
        // One flag per campaignID, so campaignID must be between 0 and 6.
        callRadio = new bool[7];
        for (int i = 0; i < 7; i++)
        {
            callRadio[i] = true;
        }
    }

    public static string GetBriefing()
    {
        // A second call for the same campaign returns an empty string and plays no radio.
        if (!callRadio[MissionGenerator.campaignID])
        {
            return string.Empty;
        }
        callRadio[MissionGenerator.campaignID] = false;

        string txt = string.Empty;
        // A set briefing key takes precedence and plays no radio.
        if (MissionGenerator.missionT.briefing != string.Empty)
        {
            return (txt + Trl.Get(MissionGenerator.missionT.briefing));
        }
        TaskTemplate task = MissionGenerator.missionT.tasks[0].GetComponent<TaskTemplate>();
        if (task.eType == eqType.ourBase)
        {
            // Random.Range with integers excludes the upper bound, so index is 0 to 4 and index2
            // below is 1 to 4.
            int index = Random.Range(0, 5);
            txt += Trl.Get("t_Briefing_BaseAttacked_" + index);
            Radio.Stop();
            Radio.MessageB("Briefing_BaseAttacked_" + index);
            return txt;
        }

        string taskgeneral = TaskTemplate.GetTaskGeneral(task.type, task.eType);
        string taskBriefing = TaskTemplate.GetTaskBriefing(task.type, task.eType);
        string name = MissionGenerator.country.countryName;
        int index2 = Random.Range(1, 5);

        Radio.Stop();
        // The fly-over line is added when finishedMissions modulo 7 is 1, for example at 1, 8 and
        // 15.
        if (Player.finishedMissions % 7 == 1)
        {
            Radio.MessageB("FlyOver_" + name);
        }
        Radio.MessageB("BriefingCom_" + Player.GetNationID() + "_" + taskgeneral);
        if (taskBriefing != string.Empty)
        {
            Radio.MessageB(taskBriefing);
        }
        if (MissionGenerator.missionT.bombs)
        {
            Radio.MessageB("BriefingBomber_" + index2);
        }
        
        if (Player.finishedMissions % 7 == 1)
        {
            txt = txt + Trl.Get("t_FlyOver_" + name) + "\n";
        }
        // The text keys mirror the radio keys queued above, each with a "t_" prefix.
        txt = txt + Trl.Get("t_BriefingCom_" + Player.GetNationID() + "_" + taskgeneral) + " ";
        if (taskBriefing != string.Empty)
        {
            txt = txt + Trl.Get("t_" + taskBriefing) + " ";
        }
        if (MissionGenerator.missionT.bombs)
        {
            txt = txt + Trl.Get("t_BriefingBomber_" + index2) + " ";
        }

        return txt;
    }
}
