using System;
using System.IO;
using OnePF;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A new world for each test: no objects, empty saved data, the game's statics as at a first start.
public static class World
{
	public static void Load(string scene, byte moto = 0)
	{
		Engine.Reset();
		GameData.MOTO = moto;
		GameData.score = GameData.bestScore = GameData.scoreToBuyItem = GameData.skillCount = GameData.deadCount = 0;
		GameData.buyXe = new int[] { 1, 0, 0, 0, 0, 0 };
		ShowRoomController.xe = 0;
		StartGameConfig.isLoginSuccess = false;
		AdsManager.isReceived = true;
		AdsManager.GAME_ID = 1;
		AdsManager.selectedAds = com.dawn.util.ads_control.AdsData.ADS_TYPE.NOT_SELECTED;
		Adunion4Unity.Instance.bannerShowing = Adunion4Unity.Instance.fullscreenShowing = false;
		com.dev.util.advertising.Advertisement.bannerShowing = com.dev.util.advertising.Advertisement.fullscreenShowing = false;
		Host.Load(scene);
	}

	// What the world logs while the action runs.
	public static string Log(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(console);
		}
		return log.ToString();
	}

	public static T Get<T>(string name) where T : Component
	{
		return GameObject.Find(name).GetComponent<T>();
	}
}
