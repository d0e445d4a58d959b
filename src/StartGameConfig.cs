using OnePF;
using UnityEngine;
using com.dawn.util.ads_control;

/// <summary>
/// The script of scene "1-Start", on its Play button: reads the saved progress, signs the player
/// in, picks the ad network, preloads the ads and takes the store's purchase answers.
/// </summary>
public class StartGameConfig : MonoBehaviour
{
	public static bool isLoginSuccess;

	private void Start()
	{
		GameData.bestScore = Profile.getInt("BestScore");
		GameData.scoreToBuyItem = Profile.getInt("ScoreToBuyItem");
		for(int i = 1; i < GameData.buyXe.Length; i++)
		{
			GameData.buyXe[i] = Profile.getInt("BuyXe" + i);
		}

		Social.localUser.Authenticate((bool success) => { isLoginSuccess = success; });

		// Registered once, however often the menu opens.
		OpenIABEventManager.purchaseSucceededEvent -= OnPurchaseSucceeded;
		OpenIABEventManager.purchaseSucceededEvent += OnPurchaseSucceeded;

		string error;
		int[] weights = AdsConfigServer.Request(AdsManager.GAME_ID, out error);
		ResponseData response = new ResponseData(weights != null, error, weights == null ? null : new AdsData(weights[0], weights[1], weights[2], weights[3]));
		if(response.isSuccess)
		{
			AdsManager.selectedAds = response.adsData.getAdsID();
		}
		else
		{
			AdsManager.isReceived = false;
			AdsManager.errorDescription = response.errorDescription;
		}
		AdsManager.preloadBanner();
		AdsManager.preloadFullAd();
	}

	private void OnPress(bool isPressed)
	{
		if(!isPressed)
		{
			AutoFade.LoadLevel("2-Choose", 0.5f, 0.5f, Color.black);
		}
	}

	// Products "xe2".."xe6" are bikes 1..5.
	private static void OnPurchaseSucceeded(Purchase purchase)
	{
		int index = int.Parse(purchase.Sku.Substring(2)) - 1;
		GameData.buyXe[index] = 1;
		Profile.setInt("BuyXe" + index, 1);
		PlayerPrefs.Save();
		if(ShowRoomInputProcess.showRoomControl)
		{
			ShowRoomInputProcess.showRoomControl.ChangeXe();
		}
	}
}
