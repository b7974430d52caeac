/// <summary>
/// How a mission set button looks: the set in play, a finished one, or one not reached yet.
/// </summary>
public enum MissonSetObjStates
{
    ACTIVE,
    COMPLETED,
    LOCKED
}
