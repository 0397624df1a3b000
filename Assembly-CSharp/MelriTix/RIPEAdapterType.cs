namespace MelriTix
{
    /// <summary>
    /// Kind of network adapter a SkyTrak box was found through.
    /// </summary>
    public enum RIPEAdapterType
    {
    }
}
