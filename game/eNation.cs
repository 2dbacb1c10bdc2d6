// Same order as Player.GetNation().
public enum eNation
{
    US,
    EN,
    RUS,
    GER,
    JAP
}
