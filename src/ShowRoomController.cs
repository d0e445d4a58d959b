/*
 * Shows one bike at a time in the showroom. The static index xe picks which entry of ListXe is
 * active; a finger drag turns that bike by the horizontal touch delta, and otherwise it spins at
 * 50° per second. ChangeXe resets every bike's angle, greys all skill icons, lights the icon for
 * the chosen bike, and enables the start button only when GameData.buyXe marks the bike as owned.
 * Escape closes the gift panel if it is open, and otherwise fades back to "1-Start".
 */
using System;
using UnityEngine;

public class ShowRoomController : MonoBehaviour
{
	// | 0 | 1 | 2 | 3  | 4 | 5 |
	// |MG | MF| MI| MP |MRB|MH |
	public GameObject[] ListXe;
	
	public UISprite skillReborn;
	public UISprite skillBonus;
	public UISprite skillPolice;
	public UISprite skillHulk;
	public UISprite skillFly;

	public UILabel money;
	public UILabel skillDescription;

	public UIButton buttonStartRace;
	public GameObject buttonBuyUsd;
	public GameObject buttonBuyMet;
	
	public GameObject noelPanel;
	public GameObject chooseButtonGUI;
	public GameObject mainCamera;
	
	/// <summary>
	/// Static, so the choice survives scene loads; the Back and Next buttons keep it within 0 to 5,
	/// matching the table above.
	/// </summary>
	public static byte xe = 0; // thu tu xe
	
	private Vector3 defaultAngle = Vector3.zero;
	private Color32 skillHide;
	
	// banner quang cao
	private bool isShowAd = false;
	private bool isNeedShowAd = false; // 50% tỷ lệ hiển thị quảng cáo
	
	private void Start()
	{
		defaultAngle.y = -135f;
		
		// Dark grey used for skills the chosen bike lacks.
		skillHide.r = 53;
		skillHide.g = 53;
		skillHide.b = 53;
		skillHide.a = 255;
		
		ChangeXe();
		// Range(0,100) returns 0 to 99, so 50 of the 100 values set the flag.
		if(UnityEngine.Random.Range(0,100) < 50)
		{
			isNeedShowAd = true;
		}
		else
		{
			isNeedShowAd = false;
		}
		
		AdsManager.showBanner();
	}
	
	private void Update()
	{
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			if(noelPanel.activeInHierarchy)
			{
				noelPanel.SetActive(false);
				chooseButtonGUI.SetActive(true);
				mainCamera.SetActive(true);
			}
			else
			{
				AutoFade.LoadLevel("1-Start", 0.5f, 0.5f, Color.black);
			}
		}

		if(isNeedShowAd && !isShowAd)
		{
			isShowAd = true;
		}

		
		if(Input.touchCount > 0) // Đang đặt tay lên đt
		{
			Vector3 angles = ListXe[xe].transform.eulerAngles;
			// Dragging right by 10 pixels turns the bike 10° the other way around y.
			angles.y -= Input.GetTouch(0).deltaPosition.x;
			ListXe[xe].transform.eulerAngles = angles;
		}
		else // Tay rời đt
		{
			ListXe[xe].transform.Rotate(Vector3.up, 50f * Time.deltaTime);
		}
	}
	
	public void ChangeXe()
	{
		for(int i=0; i<ListXe.Length; i++)
		{
			// Every bike goes back to -135° on y, so a newly chosen one starts from the same view.
			ListXe[i].transform.eulerAngles = defaultAngle;
			if(i == xe) ListXe[i].SetActive(true);
			else ListXe[i].SetActive(false);
		}
		
		skillReborn.color = skillHide;
		skillBonus.color = skillHide;
		skillPolice.color = skillHide;
		skillHulk.color = skillHide;
		skillFly.color = skillHide;
		switch(xe)
		{
		case 0:
			skillDescription.text = string.Empty;
			break;
		case 1:
			skillFly.color = Color.white;
			skillDescription.text = "Slide up to fly";
			break;
		case 2:
			skillBonus.color = Color.white;
			skillDescription.text = "Bonus point";
			break;
		case 3:
			skillPolice.color = Color.white;
			skillDescription.text = "Slide up and be a boss";
			break;
		case 4:
			skillReborn.color = Color.white;
			skillDescription.text = "You have second chance";
			break;
		case 5:
			skillDescription.text = "Slide up and nothing to fear";
			skillHulk.color = Color.white;
			break;
		default:
			
			break;
		}
		
		money.text = GameData.scoreToBuyItem+"m";
		
		// A value of 0 means not owned: the buy buttons show, and the start button is disabled
		// along with its collider so it takes no press.
		if(GameData.buyXe[xe] == 0)
		{
			buttonBuyMet.SetActive(true);
			buttonBuyUsd.SetActive(true);
			buttonStartRace.SetState(UIButtonColor.State.Disabled, true);
			buttonStartRace.GetComponent<BoxCollider2D>().enabled = false;
		}
		else
		{
			buttonBuyMet.SetActive(false);
			buttonBuyUsd.SetActive(false);
			buttonStartRace.SetState(UIButtonColor.State.Normal, true);
			buttonStartRace.GetComponent<BoxCollider2D>().enabled = true;
		}
	}
	
	public string GetMotoName(byte id)
	{
		string name = string.Empty;
		switch(id)
		{
		case 0:
			name = "Moto Green[0]";
			break;
		case 1:
			name = "Moto Fly[1]";
			break;
		case 2:
			name = "Moto mBonus[2]";
			break;
		case 3:
			name = "Moto Police[3]";
			break;
		case 4:
			name = "Moto LifeBonus[4]";
			break;
		case 5:
			name = "Moto Hulk[5]";
			break;
		default:
			
			break;
		}
		// Ids outside 0 to 5 give an empty string.
		return name;
	}
}
