/*
 * Marks the player alive on a revive callback and logs the new flag.
 */
using UnityEngine;

public class InGameManager : MonoBehaviour
{
    private bool isPlayerDead = true;

    public void OnAdCallbackRevive()
    {
        isPlayerDead = false;
        Debug.Log("+++ InGameManager Revive Player, dead: " + isPlayerDead);
    }
}
