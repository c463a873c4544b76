namespace Enums
{
    /// <summary>
    /// The order sets the values: PLAY_INSTANTLY is 0, Crossfade is 1.
    /// </summary>
    public enum AnimationTransitions
    {
        PLAY_INSTANTLY,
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
