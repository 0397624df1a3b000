namespace MelriTix
{
    /// <summary>
    /// How a SkyTrak box is connected to the device.
    /// </summary>
    public enum RIPEBoxConnectionType
    {
    }
}
