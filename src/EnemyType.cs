/// <summary>
/// Obstacle kinds; none (0) is the wildcard the obstacle missions accept for any obstacle.
/// </summary>
public enum EnemyType
{
    none,
    e_BearTrap,
    e_Blaster,
    e_Traffic,
    e_WoodenLog
}
