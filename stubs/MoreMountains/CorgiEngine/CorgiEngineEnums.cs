// Stand-in for the Corgi Engine's event enums (MoreMountains.CorgiEngine): the kinds of engine, points and time
// scale events the game sends (the event structs themselves are the game's, in src/MoreMountains/CorgiEngine).
namespace MoreMountains.CorgiEngine
{
    public enum CorgiEngineEventTypes
    {
        Pause,
        UnPause
    }

    public enum PointsMethods
    {
        Add
    }

    public enum TimeScaleMethods
    {
        For,
        Reset,
        Set
    }
}
