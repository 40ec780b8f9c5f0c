/*
 * Logs the shared user's slot 1 bow durability and arrow count, or its diamond total, when asked.
 */
using UnityEngine;

public class EquipmentViewContainer : MonoBehaviour
{
    public void ResetMenu()
    {
        Debug.Log("+++ Equipment Hardwood Bow: " + Common.mainUserInfo.riffleDurability[1] + " Hardwood Arrow: " + Common.mainUserInfo.bulletCount[1]);
    }

    public void UpdateUserCoin()
    {
        Debug.Log("+++ Equipment Diamonds: " + Common.mainUserInfo.userCash);
    }
}
