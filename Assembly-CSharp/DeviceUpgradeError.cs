/// <summary>
/// Pairs a user or password error kind with a message that starts empty.
/// </summary>
public class DeviceUpgradeError
{
    public ErrorType errorType;
    public string errorMessage = string.Empty;

    //============================================= 
    public enum ErrorType
    {
        User, Password
    }
}
