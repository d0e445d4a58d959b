using UnityEngine;

/// <summary>
/// A skill part on the road. The Player collects it on contact; every 20 give one skill charge.
/// </summary>
public class SkillPart : MonoBehaviour
{
	private void OnTriggerEnter(Collider other)
	{
		if(!other.tag.Equals("Player")) return;
		gameObject.SetActive(false);
		GameplayController game = GameData.gameControl;
		game.skillPartCount++;
		if(game.skillPartCount >= 20)
		{
			game.skillPartCount = 0;
			GameData.skillCount++;
			game.UpdateSkillCount();
			game.AnimateSkillIcon();
		}
		game.UpdateSkillPart(game.skillPartCount);
	}
}
