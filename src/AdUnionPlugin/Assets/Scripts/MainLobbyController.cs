/*
 * Awake stores the latest instance in _instance; UpdateUserInfo logs the user's diamond total.
 */
using UnityEngine;

public class MainLobbyController : MonoBehaviour
{
    public static MainLobbyController _instance;

    void Awake()
    {
        _instance = this;
    }

    public void UpdateUserInfo()
    {
        Debug.Log("+++ Lobby Diamonds: " + Common.mainUserInfo.userCash);
    }
}
