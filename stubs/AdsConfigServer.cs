// Stand-in for the maker's ad configuration server, which can't be had here: it answers a game id
// with the four ad weights it holds for it (company, partner 1, 2, 3), or with an error for an id
// it has none for.
using System.Collections.Generic;

public static class AdsConfigServer
{
	public static Dictionary<int, int[]> weights = new Dictionary<int, int[]> { { 1, new int[] { 2, 1, 1, 0 } } };

	public static int[] Request(int gameId, out string error)
	{
		int[] held;
		error = weights.TryGetValue(gameId, out held) ? string.Empty : "No ad configuration for game " + gameId;
		return held;
	}
}
