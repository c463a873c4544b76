namespace Enums
{
    /// <summary>
    /// The order sets the values: Play is 0, Crossfade is 1.
    /// </summary>
    public enum AnimationTransitions
    {
        Play,
        Crossfade
    }

    public enum Characters
    {
        Yorp,
        Garg,
        Vorticon,
        Keen
    }
}
