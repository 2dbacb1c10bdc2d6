using UnityEngine;
using System.Collections.Generic;

public class MissionTemplate : MonoBehaviour
{
    // A text key; empty means the briefing is built from the first task.
    public string briefing = string.Empty;
    public bool bombs;
    public TaskTemplate[] tasks;

    // Collects the TaskTemplates of the direct children, in order.
    public void LoadTasks()
    {
        List<TaskTemplate> l = new List<TaskTemplate>();
        foreach (Transform child in transform)
        {
            TaskTemplate t = child.GetComponent<TaskTemplate>();
            if (t != null)
                l.Add(t);
        }
        tasks = l.ToArray();
    }
}
