using UnityEngine;

public class TaskTemplate : MonoBehaviour
{
    // type: 0 destroy the enemy's eType, 1 defend ours.
    public static string[] typeNames = { "Destroy", "Defend" };

    public eqType eType;
    public int type;

    // e.g. "Destroy_tank"; BriefingGenerator joins it into "BriefingCom_<nation>_Destroy_tank".
    public static string GetTaskGeneral(int type, eqType eType)
    {
        return typeNames[type] + "_" + eType;
    }

    // Only destroy tasks carry a hint line, e.g. "TaskHint_tank"; defend tasks have none.
    public static string GetTaskBriefing(int type, eqType eType)
    {
        if (type != 0)
            return string.Empty;
        return "TaskHint_" + eType;
    }
}
