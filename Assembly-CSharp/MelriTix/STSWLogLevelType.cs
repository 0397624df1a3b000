namespace MelriTix
{
    /// <summary>
    /// Level of a message that the SkyTrak library logs through LogMsgDelegate.
    /// </summary>
    public enum STSWLogLevelType
    {
    }
}
