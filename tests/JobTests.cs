/*
 * Drives the game scene by scene as a player would, one test per job. Each test resets the world
 * with World.Load, sets the statics or saved Profile entries it needs, then presses, drags, tilts
 * or waits through Host and checks the resulting statics, labels, active objects, saved entries
 * and console output. World.Log captures what the game prints during an action, so ad, purchase,
 * store and leaderboard calls are matched as text. The tests share the game's static state, which
 * is why each begins with World.Load and why parallel test runs are turned off.
 */
using System.IO;
using OnePF;
using UnityEngine;
using Xunit;
using Ads = com.dev.util.advertising.Advertisement;
using ADS_TYPE = com.dawn.util.ads_control.AdsData.ADS_TYPE;

// One test a job of ../shared/jobs.md, through the scenes as the host loads them.
public class JobTests
{
	/// <summary>
	/// Looked up on every read, so it stays valid after a scene reload; it throws if no active
	/// object named Player is loaded.
	/// </summary>
	public static Transform Player { get { return GameObject.Find("Player").transform; } }

	/// <summary>
	/// GameObject.Find only returns active objects, so this tells whether the object is currently
	/// shown, not merely whether it exists.
	/// </summary>
	public static bool Active(string name)
	{
		return GameObject.Find(name) != null;
	}

	public static string Text(string label)
	{
		return World.Get<UILabel>(label).text;
	}

	[Fact]
	public void Job1_StartReadsProgressSignsInPicksAdsAndOpensTheShowroom()
	{
		// The scene is loaded once to reset state, the saved values are written, then the scene is
		// loaded again so its start-up code reads them; only that second load is logged.
		World.Load("1-Start");
		Profile.setInt("BestScore", 500);
		Profile.setInt("BuyXe3", 1);
		string log = World.Log(() => Host.Load("1-Start"));
		// Start-up fixes a 480 by 800 screen and keeps the device awake, -1 being Unity's
		// never-sleep timeout.
		Assert.Equal(480, Screen.width);
		Assert.Equal(800, Screen.height);
		Assert.Equal(-1, Screen.sleepTimeout);
		Assert.Equal(500, GameData.bestScore);
		// The saved key BuyXe3 ends up in buyXe[3].
		Assert.Equal(1, GameData.buyXe[3]);
		Assert.True(StartGameConfig.isLoginSuccess);
		Assert.NotEqual(ADS_TYPE.NOT_SELECTED, AdsManager.selectedAds);
		// Either wording counts, as long as both ad kinds are prepared during start-up.
		Assert.Matches("(preload|request) banner", log);
		Assert.Matches("(preload|request) full-screen ad", log);
		// At 0.2 s the red halo is on and the blue one off; Job15 checks that they swap 0.2 s
		// later.
		Host.Wait(0.2f);
		Assert.True(Active("HaloRed"));
		Assert.False(Active("HaloBlue"));
		Host.Press("Button Play");
		Host.Wait(0.5f);
		Assert.Equal("2-Choose", Application.loadedLevelName);
	}

	[Fact]
	public void Job2_ShowroomStepsThroughBikesTurnsThemAndGoesBack()
	{
		World.Load("2-Choose");
		// Back on the first bike leaves the index at 0 rather than wrapping.
		Host.Press("Button Choose Back");
		Assert.Equal(0, ShowRoomController.xe);
		Assert.False(Active("Button BuyMET"));
		Assert.Equal(UIButtonColor.State.Normal, World.Get<UIButton>("Button Start Race").state);
		// Five presses reach index 5, so the sixth shows that Next stops at the last bike.
		for(int i = 0; i < 6; i++) Host.Press("Button Choose Next");
		Assert.Equal(5, ShowRoomController.xe);
		Assert.True(Active("Moto Hulk"));
		Assert.False(Active("Moto Green"));
		// The selected bike's skill icon is drawn at full colour and the others dimmed.
		Assert.Equal(1f, World.Get<UISprite>("Skill Hulk").color.r);
		Assert.True(World.Get<UISprite>("Skill Fly").color.r < 0.5f);
		Assert.Equal("Slide up and nothing to fear", Text("Description"));
		Assert.Equal("0m", Text("Money"));
		Assert.True(Active("Button BuyMET"));
		// Bike 5 is not owned, so Start Race is shown disabled and its collider is off too, which
		// keeps presses from reaching it.
		Assert.Equal(UIButtonColor.State.Disabled, World.Get<UIButton>("Button Start Race").state);
		Assert.False(World.Get<BoxCollider2D>("Button Start Race").enabled);

		Transform bike = GameObject.Find("Moto Hulk").transform;
		float yaw = bike.eulerAngles.y;
		Host.Drag(30f);
		// Dragging 30 turns the bike back 30 degrees: from a yaw of 10 it ends at (10 + 330) % 360
		// = 340.
		Assert.Equal((yaw + 330f) % 360f, bike.eulerAngles.y, 1);
		yaw = bike.eulerAngles.y;
		Host.Wait(1f);
		// Left alone, the bike spins on by itself at 50 degrees a second.
		Assert.Equal((yaw + 50f) % 360f, bike.eulerAngles.y, 1);

		// The first Escape only closes the gift panel and stays in 2-Choose; the second one leaves
		// for 1-Start.
		Host.Press("Pumpkin");
		Host.Escape();
		Assert.False(Active("Noel Panel"));
		Assert.True(Active("Choose GUI"));
		Host.Wait(0.5f);
		Assert.Equal("2-Choose", Application.loadedLevelName);
		Host.Escape();
		Host.Wait(0.5f);
		Assert.Equal("1-Start", Application.loadedLevelName);
	}

	[Fact]
	public void Job3_BuyingWithMetersOwnsTheBikeAndSavesIt()
	{
		World.Load("2-Choose");
		// Exactly the price of bike 1, so the purchase leaves a balance of 0.
		GameData.scoreToBuyItem = 350000;
		StartGameConfig.isLoginSuccess = true;
		Host.Press("Button Choose Next");
		string log = World.Log(() => Host.Press("Button BuyMET"));
		Assert.Equal(0, GameData.scoreToBuyItem);
		Assert.Equal(1, GameData.buyXe[1]);
		Assert.Equal(0, Profile.getInt("ScoreToBuyItem"));
		Assert.Equal(1, Profile.getInt("BuyXe1"));
		// The encrypted key appears in the saved file, so ownership is written to disk and not
		// kept only in memory.
		Assert.Contains(DataEncryption.Encrypt("BuyXe1"), File.ReadAllText("PlayerPrefs.txt"));
		// Logged in, the purchase also reports an achievement.
		Assert.Contains("ReportProgress YOUR_ACHIEVEMENT_ID_1", log);
		Assert.Equal("0m", Text("Money"));
		Assert.False(Active("Button BuyMET"));
	}

	[Fact]
	public void Job4_BuyingWithMoneyUnlocksOnlyWhenPaid()
	{
		World.Load("1-Start");
		Host.Press("Button Play");
		Host.Wait(0.5f);
		// One meter short of the price, so the meter button falls back to a store purchase and the
		// balance stays untouched.
		GameData.scoreToBuyItem = 349999;
		Host.Press("Button Choose Next");
		Host.Press("Button Choose Next");
		string log = World.Log(() => Host.Press("Button BuyMET"));
		Assert.Contains("OpenIAB purchase xe3: not paid", log);
		Assert.Equal(349999, GameData.scoreToBuyItem);
		Assert.Equal(0, GameData.buyXe[2]);
		Assert.Contains("OpenIAB purchase xe3: not paid", World.Log(() => Host.Press("Button BuyUSD")));
		Assert.Equal(0, GameData.buyXe[2]);
		// Only completing the store payment unlocks bike 2 and saves it.
		OpenIAB.PayLastPurchase();
		Assert.Equal(1, GameData.buyXe[2]);
		Assert.Equal(1, Profile.getInt("BuyXe2"));
		Assert.False(Active("Button BuyUSD"));
	}

	[Fact]
	public void Job5_GiftIsGivenOnceAndRateOpensTheStore()
	{
		World.Load("2-Choose");
		Host.Press("Pumpkin");
		// Starting from a zero balance, the gift adds 10000 and saves it at once.
		Assert.Equal(10000, GameData.scoreToBuyItem);
		Assert.Equal(10000, Profile.getInt("ScoreToBuyItem"));
		Assert.True(Active("Noel Panel"));
		Assert.False(Active("Choose GUI"));
		Assert.Contains("OpenURL market://details?id=", World.Log(() => Host.Press("Button Rate Noel")));
		Assert.False(Active("Noel Panel"));
		Assert.True(Active("Choose GUI"));
		Assert.False(Active("Pumpkin"));
		// After a reload the gift stays gone, so it is given only once.
		Host.Load("2-Choose");
		Assert.False(Active("Pumpkin"));
		Assert.Equal("10000m", Text("Money"));
	}

	[Fact]
	public void Job6_OnlyAnOwnedBikeStartsARace()
	{
		World.Load("2-Choose");
		GameData.buyXe[2] = 1;
		// Bike 1 is not owned, so Start Race is ignored there; two Nexts reach the owned bike 2.
		Host.Press("Button Choose Next");
		Host.Press("Button Start Race");
		Host.Wait(0.5f);
		Assert.Equal("2-Choose", Application.loadedLevelName);
		Host.Press("Button Choose Next");
		Host.Press("Button Start Race");
		Host.Wait(0.5f);
		Assert.Equal("3-Scene", Application.loadedLevelName);
		Assert.Equal(2, GameData.MOTO);
	}

	[Fact]
	public void Job7_RideMovesSteersAndGivesNitro()
	{
		// The second argument selects bike 3 through GameData.MOTO.
		World.Load("3-Scene", 3);
		Assert.Equal("skillPolice", World.Get<UISprite>("Skill Icon").spriteName);
		Assert.True(Active("Skill Count"));
		Host.Wait(4f);
		Assert.Equal(35f, Player.rigidbody.velocity.z);
		// The speed label does not show the rigidbody speed: it reads 50 while velocity is 35.
		Assert.Equal("50", Text("Speed"));
		Assert.Equal(GameData.score + "m", Text("Score"));
		// Four seconds at 35 cover more than 60 m.
		Assert.True(GameData.score > 60);
		Host.Hold();
		Host.Wait(1f);
		Assert.True(Active("Nitro"));
		Assert.Equal("nitro", Player.audio.clip.name);
		// Holding the screen for a second lifts speed above 52 and switches the engine clip.
		Assert.True(Player.rigidbody.velocity.z > 52f);
		Host.Release();
		Assert.False(Active("Nitro"));
		Assert.Equal("normal", Player.audio.clip.name);
		Host.Wait(3f);
		// Three seconds after release the bike is back at cruising speed.
		Assert.Equal(35f, Player.rigidbody.velocity.z);
		Host.Tilt(0.3f);
		Host.Wait(0.1f);
		Assert.True(Player.position.x > 0.2f);
	}

	[Fact]
	public void Job8_TwentySkillPartsGiveAChargeThatMakesBike1Jump()
	{
		World.Load("3-Scene", 1);
		// Nine seconds of riding collect the twenty parts for one charge, which also starts the
		// icon animation.
		Host.Wait(9f);
		Assert.Equal(1, GameData.skillCount);
		Assert.Equal("x 1", Text("Skill Count"));
		Assert.True(World.Get<Animation>("Skill Icon").isPlaying);
		Host.Swipe();
		Host.Wait(0.3f);
		Assert.Equal(0, GameData.skillCount);
		// The jump rises above 1 and lands below 0.3 without killing the rider.
		Assert.True(Player.position.y > 1f);
		Host.Wait(3f);
		Assert.False(PlayerController.isDead);
		Assert.True(Player.position.y < 0.3f);
	}

	[Fact]
	public void Job9_CrashEndsTheRideWithScoresSavedAndReported()
	{
		World.Load("3-Scene");
		// A best of 20 sits below this ride's score, so the score becomes the new best.
		GameData.bestScore = 20;
		StartGameConfig.isLoginSuccess = true;
		Host.Wait(3f);
		string log = World.Log(() =>
		{
			Host.Tilt(1f);
			Host.Wait(1.5f);
		});
		Assert.True(PlayerController.isDead);
		Assert.True(Active("GUI End Game"));
		// The label shows the previous best, while the saved entry already holds the new one.
		Assert.Equal("20m", Text("Best Score"));
		Assert.Equal(GameData.score + "m", Text("End Score"));
		Assert.Equal(GameData.score, Profile.getInt("BestScore"));
		// With a starting balance of 0, the balance saved afterwards equals the ride's score.
		Assert.Equal(GameData.score, Profile.getInt("ScoreToBuyItem"));
		Assert.Contains("ReportScore " + GameData.score + " LEADERBOARD_ID", log);
		// A crash brings up a full-screen ad.
		Assert.True(Adunion4Unity.Instance.fullscreenShowing);
		Host.Escape();
		Host.Wait(0.5f);
		Assert.Equal("2-Choose", Application.loadedLevelName);
	}

	[Fact]
	public void Job10_PauseFreezesTheRideAndEscapeResumes()
	{
		World.Load("3-Scene");
		Host.Wait(1f);
		Assert.True(Adunion4Unity.Instance.bannerShowing);
		Host.Escape();
		// Pausing swaps the banner for a full-screen ad and silences the engine.
		Assert.True(Adunion4Unity.Instance.fullscreenShowing);
		Assert.False(Adunion4Unity.Instance.bannerShowing);
		Assert.False(Player.audio.isPlaying);
		Host.Wait(0.5f);
		// Time stops only after the pause animation, hence the wait before the check.
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Active("GUI Pause"));
		float z = Player.position.z;
		Host.Wait(1f);
		// Frozen time keeps the bike in place.
		Assert.Equal(z, Player.position.z);
		Host.Escape();
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Adunion4Unity.Instance.bannerShowing);
		Assert.True(Active("GUI In Game"));
		Host.Wait(0.2f);
		Assert.True(Player.position.z > z);
	}

	[Fact]
	public void Job11_RoadSegmentsMoveAheadAndANewGroupTakesOverEvery1200m()
	{
		World.Load("3-Scene");
		// listMaps holds the road pieces in groups of three.
		GameObject[] maps = Object.FindObjectsOfType<MapManager>()[0].listMaps;
		GameObject first = System.Array.Find(maps, m => m.activeSelf);
		Host.Wait(5f);
		// After five seconds the first piece has been moved three segment lengths ahead: 3 ×
		// 113.82 = 341.46.
		Assert.Equal(3 * 113.82f, first.transform.position.z, 2);
		while(Player.position.z < 1200f) Host.Wait(1f);
		// Passing 1200 m raises the speed from 35 to 40.
		Assert.Equal(40f, PlayerController.motoSpeed);
		// The old groups turn off once the Player reaches the new group, past the middle piece.
		while(Player.position.z < 1720f) Host.Wait(1f);
		Assert.False(first.activeSelf);
		GameObject[] active = System.Array.FindAll(maps, m => m.activeSelf);
		Assert.Equal(3, active.Length);
		// Dividing a piece's index by 3 gives its group, so the active pieces come from another
		// group than the first one.
		Assert.NotEqual(System.Array.IndexOf(maps, first) / 3, System.Array.IndexOf(maps, active[0]) / 3);
		// No piece is left more than one segment length behind the rider.
		Assert.All(active, m => Assert.True(m.transform.position.z > Player.position.z - 114f));

		// Under nitro a frame moves more than 1 m, and the group still takes over at 1200 m.
		World.Load("3-Scene");
		Host.Wait(4f);
		Host.Hold();
		while(Player.position.z < 1250f) Host.Wait(1f);
		Assert.Equal(40f, PlayerController.motoSpeed);
	}

	[Fact]
	public void Job12_CameraFollowsAndToggleSwitchesViewsWithFog()
	{
		World.Load("3-Scene");
		Host.Wait(2f);
		Transform camera = GameObject.Find("Main Camera").transform;
		// The camera trails 6 to 10 m behind the rider.
		Assert.InRange(camera.position.z, Player.position.z - 10f, Player.position.z - 6f);
		Host.Press("Button Camera");
		Host.Wait(1f);
		// The toggle switches to view 1, which is raised to a height of 6 and shows the fog;
		// toggling again returns to view 0 at a height of 2.5.
		Assert.Equal(1, CameraScript.cameraPosIngame);
		Assert.True(Active("Fog"));
		Assert.Equal(6f, camera.position.y, 1);
		Host.Press("Button Camera");
		Host.Wait(1f);
		Assert.Equal(0, CameraScript.cameraPosIngame);
		Assert.False(Active("Fog"));
		Assert.Equal(2.5f, camera.position.y, 1);
	}

	[Fact]
	public void Job13_AdsGoToTheChosenNetworkAndNoneWhenTheConfigurationFails()
	{
		// For game 3 the only weight sits in the second band, which selects Appflood.
		AdsConfigServer.weights[3] = new int[] { 0, 1, 0, 0 };
		World.Load("1-Start");
		AdsManager.GAME_ID = 3;
		Host.Load("1-Start");
		Assert.Equal(ADS_TYPE.Appflood, AdsManager.selectedAds);
		AdsManager.showInterestialAd("test");
		Assert.True(Ads.fullscreenShowing);
		AdsManager.showBanner();
		Assert.True(Ads.bannerShowing);
		// Showing a banner hides the full-screen ad on the same network, and Adunion stays unused.
		Assert.False(Ads.fullscreenShowing);
		Assert.False(Adunion4Unity.Instance.bannerShowing);

		World.Load("1-Start");
		AdsManager.GAME_ID = 4;
		Host.Load("1-Start");
		// Game 4's configuration fails, and the error names the game.
		Assert.False(AdsManager.isReceived);
		Assert.Contains("4", AdsManager.errorDescription);
		AdsManager.showBanner();
		AdsManager.showInterestialAd("test");
		// Without a received configuration, no network shows anything.
		Assert.False(Ads.bannerShowing || Adunion4Unity.Instance.bannerShowing || Adunion4Unity.Instance.fullscreenShowing);
	}

	[Fact]
	public void Job15_EffectsSpinSwapAndFade()
	{
		World.Load("1-Start");
		Host.Wait(0.2f);
		Assert.True(Active("HaloRed"));
		Host.Wait(0.2f);
		Assert.True(Active("HaloBlue"));
		Assert.False(Active("HaloRed"));

		World.Load("3-Scene");
		Material hint = World.Get<Renderer>("Hint").material;
		Host.Hold();
		Transform nitro = GameObject.Find("Nitro").transform;
		Host.Wait(0.03f);
		Assert.NotEqual(0f, nitro.localEulerAngles.y);
		Host.Release();
		Host.Wait(6.8f);
		// The hint stays fully opaque until about 6.8 s, then fades; pausing restores it to
		// opaque.
		Assert.Equal(1f, hint.GetColor("_TintColor").a);
		Host.Wait(1f);
		Assert.True(hint.GetColor("_TintColor").a < 1f);
		Host.Escape();
		Assert.Equal(1f, hint.GetColor("_TintColor").a);
	}
}
