/// <summary>
/// Names the areas a path can cover.
/// </summary>
public enum PathType
{
    OUTSIDE,
    FIRST_FLOOR,
    SECOND_FLOOR,
    ENTIRE_HOUSE
}
