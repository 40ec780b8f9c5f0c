/*
 * Logs the shared user's diamond total when told to refresh coins.
 */
using UnityEngine;

public class ChargeShopContainer : MonoBehaviour
{
    public void UpdateUserCoin()
    {
        Debug.Log("+++ ChargeShop Diamonds: " + Common.mainUserInfo.userCash);
    }
}
