/*
 * Checks single game rules in isolation: which bikes' skills revive, add a bonus, sound a siren or
 * let the bike pass through obstacles, how a ride's score feeds the best score and the balance,
 * and how ad weights and the chosen network pick where ads are shown. Ride tests load 3-Scene with
 * a bike number, give it a charge through GameData.skillCount and end the ride through the Crash
 * helper.
 */
using UnityEngine;
using Xunit;
using com.dawn.util.ads_control;
using static JobTests;

// The rules that the jobs rest on.
public class RuleTests
{
	/// <summary>
	/// Steers fully to one side, straightens, then waits long enough for the crash to be handled.
	/// </summary>
	static void Crash()
	{
		Host.Tilt(1f);
		Host.Wait(0.5f);
		Host.Tilt(0f);
		Host.Wait(1f);
	}

	[Fact]
	public void Bike4IsRebornOnlyWhileItHasACharge()
	{
		World.Load("3-Scene", 4);
		GameData.skillCount = 1;
		Host.Wait(2f);
		Crash();
		Assert.False(PlayerController.isDead);
		Assert.Equal(0, GameData.skillCount);
		// The revival puts the bike back in the centre of the road.
		Assert.Equal(0f, Player.position.x);
		Assert.False(Active("GUI End Game"));
		Crash();
		Assert.True(PlayerController.isDead);
		Assert.True(Active("GUI End Game"));
		// The revived ride is counted once, at its last crash.
		Assert.Equal(GameData.score, Profile.getInt("ScoreToBuyItem"));
		// No best score was saved before this ride, so the label shows 0m.
		Assert.Equal("0m", Text("Best Score"));
	}

	[Fact]
	public void Bike2GetsThirtyPercentAtTheCrash()
	{
		World.Load("3-Scene", 2);
		Host.Wait(2f);
		Crash();
		int score = int.Parse(GameData.gameControl.labelScore.text.TrimEnd('m'));
		// The bonus is 30% of the score, rounded: a label reading 100 gives 100 + 30 = 130.
		Assert.Equal(score + Mathf.RoundToInt(score * 0.3f), GameData.score);
		Assert.Equal(GameData.score + " (30% bonus)", Text("End Score"));
	}

	[Fact]
	public void PoliceSirenAndLightLastTenSeconds()
	{
		World.Load("3-Scene", 3);
		GameData.skillCount = 1;
		Host.Wait(1f);
		Host.Swipe();
		Assert.Equal(0, GameData.skillCount);
		Assert.True(World.Get<AudioSource>("Gameplay").isPlaying);
		// Swiping at 1 s keeps the light on at 10.8 s and turns it and the siren off by 11.2 s.
		Host.Wait(9.8f);
		Assert.True(Active("Police Light"));
		Host.Wait(0.4f);
		Assert.False(Active("Police Light"));
		Assert.False(World.Get<AudioSource>("Gameplay").isPlaying);
	}

	[Fact]
	public void HulkRidesThroughObstaclesForTenSeconds()
	{
		World.Load("3-Scene", 5);
		GameData.skillCount = 1;
		Host.Wait(1f);
		Host.Swipe();
		Assert.True(Active("Vet gio"));
		Host.Tilt(0.2f);
		Host.Wait(0.2f);
		Host.Tilt(0f);
		Host.Wait(4f);
		// During the skill, steering into the side does not kill the rider; once it has run out,
		// the same position does.
		Assert.True(Player.position.x > 0.75f);
		Assert.False(PlayerController.isDead);
		Host.Wait(8f);
		Assert.True(PlayerController.isDead);
	}

	[Fact]
	public void AnOldBestStaysAndTheScoreStillAddsToTheBalance()
	{
		World.Load("3-Scene");
		GameData.bestScore = 100000;
		GameData.scoreToBuyItem = 5;
		Host.Wait(2f);
		Crash();
		Assert.Equal(100000, GameData.bestScore);
		// The lower ride score neither replaces the best nor gets saved as it, yet it is still
		// added to the balance of 5.
		Assert.Equal(0, Profile.getInt("BestScore"));
		Assert.Equal("100000m", Text("Best Score"));
		Assert.Equal(5 + GameData.score, Profile.getInt("ScoreToBuyItem"));
	}

	[Fact]
	public void AdsDataPicksTheBandOfItsWeights()
	{
		Assert.Equal(AdsData.ADS_TYPE.COMPANY, new AdsData(1, 0, 0, 0).getAdsID());
		Assert.Equal(AdsData.ADS_TYPE.PARTNER_1, new AdsData(0, 1, 0, 0).getAdsID());
		Assert.Equal(AdsData.ADS_TYPE.PARTNER_2, new AdsData(0, 0, 1, 0).getAdsID());
		Assert.Equal(AdsData.ADS_TYPE.PARTNER_3, new AdsData(0, 0, 0, 1).getAdsID());
		// All-zero weights fall back to COMPANY.
		Assert.Equal(AdsData.ADS_TYPE.COMPANY, new AdsData(0, 0, 0, 0).getAdsID());
	}

	[Fact]
	public void EveryNetworkButAppfloodGoesToAdunion()
	{
		World.Load("1-Start");
		// Only PARTNER_1, which is Appflood, is left out, since it is the only network not routed
		// to Adunion.
		foreach(AdsData.ADS_TYPE type in new[] { AdsData.ADS_TYPE.COMPANY, AdsData.ADS_TYPE.PARTNER_2, AdsData.ADS_TYPE.PARTNER_3, AdsData.ADS_TYPE.NOT_SELECTED })
		{
			Adunion4Unity.Instance.bannerShowing = false;
			AdsManager.selectedAds = type;
			AdsManager.showBanner();
			Assert.True(Adunion4Unity.Instance.bannerShowing);
			Assert.False(com.dev.util.advertising.Advertisement.bannerShowing);
		}
	}
}
