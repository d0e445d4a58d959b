// Stand-in for NGUI, the UI plug-in: the widgets keep what the scripts set, with no drawing.
// NGUI's camera sends OnPress(true) then OnPress(false) to the object pressed; the host does that.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
}

public class UILabel : UIWidget
{
	public string text = string.Empty;
}

public class UISprite : UIWidget
{
	public string spriteName = string.Empty;
}

public class UIButtonColor : MonoBehaviour
{
	public enum State { Normal, Hover, Pressed, Disabled }

	public State state;

	public void SetState(State state, bool immediate)
	{
		this.state = state;
	}
}

public class UIButton : UIButtonColor
{
}
