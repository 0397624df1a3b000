// Stand-in for NGUI's widgets: UIWidget with its size and colour, and the label, sprite and texture
// built on it, and UIAtlas, the sprite sheet a sprite draws from. Nothing is drawn: each keeps the
// values the game sets for the screen to show.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public int width { get; set; } = 100;

	public int height { get; set; } = 100;

	public Color color { get; set; } = Color.white;
}

public class UILabel : UIWidget
{
	private string shown = "";

	public string text
	{
		get { return shown; }
		set { shown = value ?? ""; }
	}
}

public class UISprite : UIWidget
{
	public string spriteName { get; set; }

	public UIAtlas atlas { get; set; }

	public bool applyGradient { get; set; }
}

public class UITexture : UIWidget
{
	public Texture mainTexture { get; set; }
}

public class UIAtlas : MonoBehaviour
{
}
