/// <summary>
/// Three obstacle kinds; Scene casts 0, 1 and 2 to move, rotate and scale.
/// </summary>
public enum TypeObstacle
{
    move,
    rotate,
    scale
}
