// Kinds of ground equipment; the vehicle kinds BaseVehicle places come first, ourBase is the player's base.
public enum eqType
{
    truck,
    tank,
    aa,
    boat,
    ship,
    bridge,
    town,
    ourBase
}
