// Plays Unity's and the lobby scene's part: the scene's objects, the plugin's start, taps on the top video icon
// frame after frame until each reward of the ladder has landed.
using System;
using UnityEngine;

// The scene's objects come first, so MainLobbyController._instance is already set by its Awake
// before any reward runs.
new GameObject("MainLobbyController").AddComponent<MainLobbyController>();
new GameObject("EquipmentViewContainer").AddComponent<EquipmentViewContainer>();
new GameObject("ChargeShopContainer").AddComponent<ChargeShopContainer>();

Adunion4Unity.Instance.showTopVideoIcon();
// counts 0 to 5 step the ladder on (2 gives the bow, 5 the arrows); the seventh video gives diamonds
for (int tap = 0; tap < 7; tap++)
{
    // A touch counts as a tap only in its Began phase and inside the shown icon.
    Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = new Vector2(100, 50) } };
    Host.Frame(0.02f); // the tap plays the video
    // Cleared so the next frame finds no new tap and only delivers the answer.
    Input.touches = new Touch[0];
    Host.Frame(0.02f); // the ad SDK's answer runs the reward
}

UserInfo user = Common.mainUserInfo;
Console.WriteLine("Hardwood Bow durability: " + user.riffleDurability[1] + ", Hardwood Arrows: " + user.bulletCount[1] + ", diamonds: " + user.userCash);
