/// <summary>
/// Three-valued enum; by declaration order Background is 0, Foreground 1, Obstacle 2.
/// </summary>
public enum ObjectType
{
    Background,
    Foreground,
    Obstacle
}
