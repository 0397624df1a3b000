namespace MelriTix
{
    /// <summary>
    /// One point of a ball's flight path, as the native library lays it out.
    /// </summary>
    public struct RIPEPointInSpaceType
    {
    }
}
