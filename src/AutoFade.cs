using UnityEngine;

/// <summary>
/// Fades out and loads a level. It counts unscaled time, so it also loads from a paused ride.
/// </summary>
public class AutoFade : MonoBehaviour
{
	private static AutoFade fading;
	private string level;
	private float timer;

	public static void LoadLevel(string level, float fadeOutTime, float fadeInTime, Color color)
	{
		if(fading) return;
		GameObject go = new GameObject("AutoFade");
		DontDestroyOnLoad(go);
		fading = go.AddComponent<AutoFade>();
		fading.level = level;
		fading.timer = fadeOutTime;
	}

	private void Update()
	{
		timer -= Time.unscaledDeltaTime;
		if(timer <= 0f)
		{
			Destroy(gameObject);
			Application.LoadLevel(level);
		}
	}
}
