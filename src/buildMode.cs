/// <summary>
/// How a build is placed: standing free in front of the player, or onto an empty place of its kind.
/// </summary>
public enum buildMode
{
    free,
    floor,
    wall,
    roof
}
