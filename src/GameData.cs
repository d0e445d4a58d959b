/// <summary>
/// What the scenes share: the chosen bike, the ride's score and skill charges, and the saved
/// progress that StartGameConfig reads back.
/// </summary>
public static class GameData
{
	public static byte MOTO; // The chosen bike, from ShowRoomController.xe
	public static int score, bestScore, scoreToBuyItem, skillCount, deadCount;
	// 1 = owned. Bike 0 is owned from the start.
	public static int[] buyXe = { 1, 0, 0, 0, 0, 0 };
	public static GameplayController gameControl;
}
