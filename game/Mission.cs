// State of the mission being played; all false in the base.
public static class Mission
{
    public static bool on;
    public static bool missionParametersCreating;
    public static bool missionIconsCreating;
    public static bool missionStructuresCreating;
}
