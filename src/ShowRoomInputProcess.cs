/*
 * Sits on each showroom button and acts on release, choosing the action by the GameObject's name.
 * The actions step the bike index, start a race with an owned bike, buy a bike with meters or
 * begin an in-app purchase, and grant or close the one-time gift panel. Every release ends with
 * ChangeXe so the showroom reflects the new index or ownership. The first instance to start finds
 * the ShowRoomController through the "GameController" tag and keeps it in a static field shared by
 * all buttons.
 */
using OnePF;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class ShowRoomInputProcess : MonoBehaviour
{
	public static ShowRoomController showRoomControl;
	
	public GameObject chooseButtonGUI;
	public GameObject noelPanel;
	public GameObject mainCamera;
	
	// ID mua hàng
	// xe2, xe3, xe4, xe5, xe6
	
	private void OnEnable()
	{
		// Vật phẩm đã mua
		if(gameObject.name == "Pumpkin" && Profile.getInt("noelgift") == 1)
		{
			// Hides the gift button once "noelgift" has been saved as 1, so the bonus is granted
			// only once.
			gameObject.SetActive(false);
		}
	}
	
	private void Start()
	{
		if (showRoomControl == null)
		{
			showRoomControl = GameObject.FindGameObjectWithTag("GameController").GetComponent<ShowRoomController>();
			showRoomControl.ChangeXe();
		}
		GoogleAnalytics.LogScreen("Show room");
	}
	
	private void OnPress(bool isPressed)
	{
		if(!isPressed)
		{
			switch(gameObject.name)
			{
			case "Button Choose Back":
				if(ShowRoomController.xe > 0)
				{
					ShowRoomController.xe--;
				}
				break;
			case "Button Choose Next":
				if(ShowRoomController.xe < 5)
				{
					ShowRoomController.xe++;
				}
				break;
			case "Button Start Race":
				// Only owned bikes start; MOTO tells PlayerController which bike child to enable.
				if (GameData.buyXe[ShowRoomController.xe] == 1)
				{
					GameData.MOTO = ShowRoomController.xe;
					AutoFade.LoadLevel("3-Scene", 0.5f, 0.5f, Color.black);
				}
				break;
			case "Button BuyMET":
				// The meter price is 350000: with 400000 saved, 50000 remain. The new total and
				// the ownership are both written through Profile and flushed with
				// PlayerPrefs.Save.
				if(GameData.scoreToBuyItem >= 350000)
				{
					GameData.scoreToBuyItem -= 350000;
					GameData.buyXe[ShowRoomController.xe] = 1;
					
					Profile.setInt("ScoreToBuyItem", GameData.scoreToBuyItem);
					Profile.setInt("BuyXe"+ShowRoomController.xe, 1);
					
					PlayerPrefs.Save();
					GoogleAnalytics.LogScreen("Finish buy motor "+ShowRoomController.xe+" by meter");
					
					// Achievement
					switch(ShowRoomController.xe) 
					{
					case 1:
						if(StartGameConfig.isLoginSuccess)
						{
							// The achievement is reported only after a successful login, and the
							// callback result is ignored.
							Social.ReportProgress("YOUR_ACHIEVEMENT_ID_1", 100.0f, (bool success) => {});
						}
						break;
					case 2:
						if(StartGameConfig.isLoginSuccess)
						{
							Social.ReportProgress("YOUR_ACHIEVEMENT_ID_2", 100.0f, (bool success) => {});
						}
						break;
					case 3:
						if(StartGameConfig.isLoginSuccess)
						{
							Social.ReportProgress("YOUR_ACHIEVEMENT_ID_3", 100.0f, (bool success) => {});
						}
						break;
					case 4:
						if(StartGameConfig.isLoginSuccess)
						{
							Social.ReportProgress("YOUR_ACHIEVEMENT_ID_4", 100.0f, (bool success) => {});
						}
						break;
					case 5:
						if(StartGameConfig.isLoginSuccess)
						{
							Social.ReportProgress("YOUR_ACHIEVEMENT_ID_5", 100.0f, (bool success) => {});
						}
						break;
					default:
						break;
					}
				}
				else
				{
					GoogleAnalytics.LogScreen("Init buy motor "+ShowRoomController.xe+" by real dollars");
					// Without enough meters, the store purchase opens instead; the product id is
					// one above the index (bike 1 uses "xe2"), and bike 0 has none.
					switch(ShowRoomController.xe)
					{
					case 1:
						OpenIAB.purchaseProduct("xe2", "QualeRio");
						break;
					case 2:
						OpenIAB.purchaseProduct("xe3", "QualeRio");
						break;
					case 3:
						OpenIAB.purchaseProduct("xe4", "QualeRio");
						break;
					case 4:
						OpenIAB.purchaseProduct("xe5", "QualeRio");
						break;
					case 5:
						OpenIAB.purchaseProduct("xe6", "QualeRio");
						break;
					default:
						break;
					}
				}
				break;
			case "Button BuyUSD":
				GoogleAnalytics.LogScreen("Init buy motor "+ShowRoomController.xe+" by real dollars");
				Debug.Log("Show In-App Purchase");
				switch(ShowRoomController.xe)
				{
				case 1:
					OpenIAB.purchaseProduct("xe2", "QualeRio");
					break;
				case 2:
					OpenIAB.purchaseProduct("xe3", "QualeRio");
					break;
				case 3:
					OpenIAB.purchaseProduct("xe4", "QualeRio");
					break;
				case 4:
					OpenIAB.purchaseProduct("xe5", "QualeRio");
					break;
				case 5:
					OpenIAB.purchaseProduct("xe6", "QualeRio");
					break;
				default:
					break;
				}
				break;
			case "Pumpkin":
				chooseButtonGUI.SetActive(false);
				noelPanel.SetActive(true);
				mainCamera.SetActive(false);
				
				// Grants 10000 meters and records the gift, so the button hides on its next
				// enable.
				GameData.scoreToBuyItem += 10000;
				Profile.setInt("ScoreToBuyItem", GameData.scoreToBuyItem);
				Profile.setInt("noelgift", 1);
				
				PlayerPrefs.Save();
				break;
			case "Button Rate Noel":
				chooseButtonGUI.SetActive(true);
				noelPanel.SetActive(false);
				mainCamera.SetActive(true);
				
				// Open link google play rate cho game
				Application.OpenURL("market://details?id=com.example.motorracing");

				break;
			case "Facebook Button":
				break;
			}
			// Runs after every release, including the Facebook button, which does nothing else.
			showRoomControl.ChangeXe();
		}
	}
}
