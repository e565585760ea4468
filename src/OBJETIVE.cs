/// <summary>
/// Names each objective stage the game can be in.
/// </summary>
public enum OBJETIVE
{
    NONE,
    START,
    POWER_GENERATOR,
    FIND_KEYS,
    CLOSE_DOORS,
    SEARCH_KNIFE,
    SEARCH_BACKPACK,
    GET_OUT,
    FIND_GASOLINE,
    SPRAY_GASOLINE,
    HIDE,
    RUN_OUT
}
