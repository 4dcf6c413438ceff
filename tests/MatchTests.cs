using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MatchTests
{
	// A LAN host that starts alone, the way the lobby does it: the NetworkManager creates the room (its
	// OnServerInitialized fills the slots with AI), the slots from team2From on are moved to team 2 and the
	// host enters the match through PageSettingMap.
	static void HostAlone (int players, int team2From)
	{
		Game.Start ();
		Game.RunTo ("Menu");
		SaveLoadData.SaveData ("SettingTotalPlayer", players.ToString ());
		GameObject go = new GameObject ("NetworkManager");
		go.SetActive (false);
		NetworkManager manager = Inspector.Fill (go.AddComponent<NetworkManager> ());
		manager.maxPlayerFixed = 10;
		manager.itemsAndItemUp = new List<ItemsAndItemUpAI> { new ItemsAndItemUpAI ("W000,,,,B000,,S000,,,", 0), new ItemsAndItemUpAI ("W000,,,,B000,,S000,,,", 1) };
		GameObject settingMap = new GameObject ("SettingMap");
		settingMap.AddComponent<PageSettingMap> ().networkManager = go.transform;
		manager.mainMenuPage = settingMap;
		manager.nameFunNext = "ClickNext";
		go.SetActive (true);
		Game.Run (1f);
		go.SendMessage ("CreateNewRoom");
		Game.Run (0.5f);
		for (int i = team2From; i < players; i++) go.SendMessage ("ChangeTeamClick", i);
		go.SendMessage ("EnterGameClick");
		Game.RunTo ("MapDota");
	}

	[Fact]
	public void MatchStartsThroughPageMapDota ()
	{
		HostAlone (4, 2);
		Game.Run (4f);
		PageMapDota page = Camera.main.GetComponent<PageMapDota> ();
		Assert.True (page.gameStart);
		foreach (string line in GUI.ScreenLines ()) System.Console.WriteLine (line);
	}
}
