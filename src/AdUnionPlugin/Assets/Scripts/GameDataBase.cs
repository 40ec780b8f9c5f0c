/*
 * Serves fixed item data from one lazily built instance: GetInstance creates it on the first call
 * and returns that same object afterwards, and the lookups hand back the stored objects by id.
 */
using System.Collections.Generic;

public class RifleData
{
    public int durability;
}

public class BulletData
{
    public int count;
}

public class GameDataBase
{
    private static GameDataBase mInstance;

    //id 1: Hardwood Bow
    private readonly Dictionary<int, RifleData> rifles = new Dictionary<int, RifleData>
    {
        { 1, new RifleData { durability = 30 } },
    };
    //id 1: Hardwood Arrow
    private readonly Dictionary<int, BulletData> bullets = new Dictionary<int, BulletData>
    {
        { 1, new BulletData { count = 50 } },
    };

    public static GameDataBase GetInstance()
    {
        if (mInstance == null)
            mInstance = new GameDataBase();
        return mInstance;
    }

    /// <summary>
    /// An id missing from the table throws KeyNotFoundException; only id 1 exists, so
    /// GetRifleData(1) gives durability 30.
    /// </summary>
    public RifleData GetRifleData(int id)
    {
        return rifles[id];
    }

    public BulletData GetBulletData(int id)
    {
        return bullets[id];
    }
}
