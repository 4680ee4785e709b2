// Stand-in for the NGUI plug-in: the widget components the game fetches (colour and label text only; nothing is drawn).
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	private Color mColor = new Color(1f, 1f, 1f, 1f);

	public Color color
	{
		get { return mColor; }
		set { mColor = value; }
	}
}

public class UISprite : UIWidget
{
}

public class UITexture : UIWidget
{
}

public class UILabel : UIWidget
{
	private string mText = "";

	public string text
	{
		get { return mText; }
		set { mText = value; }
	}
}
