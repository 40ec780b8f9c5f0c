/*
 * Holds the player's diamonds and per-slot bow durability and arrow counts; SetUserCash adds the
 * amount to the total, logs it and persists every field through PlayerPrefs.
 */
using UnityEngine;

public class UserInfo
{
    public int userCash;
    public int[] riffleDurability = new int[10];
    public int[] bulletCount = new int[10];

    public void SaveData()
    {
        PlayerPrefs.SetInt("UserCash", userCash);
        // Keys carry the slot index, so slot 1 is saved as RiffleDurability1 and BulletCount1.
        for (int i = 0; i < riffleDurability.Length; i++)
            PlayerPrefs.SetInt("RiffleDurability" + i, riffleDurability[i]);
        for (int i = 0; i < bulletCount.Length; i++)
            PlayerPrefs.SetInt("BulletCount" + i, bulletCount[i]);
    }

    public void SetUserCash(int amount, string reason)
    {
        userCash += amount;
        Debug.Log("+++ UserCash " + amount + " for " + reason + ", now: " + userCash);
        SaveData();
    }
}
