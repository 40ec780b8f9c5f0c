/// <summary>
/// Holds the single shared user record that the scripts read and change.
/// </summary>
public static class Common
{
    public static UserInfo mainUserInfo = new UserInfo();
}
