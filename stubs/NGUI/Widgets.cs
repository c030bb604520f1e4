// Stand-in for NGUI's widgets (UIWidget, UILabel, UISprite, UITexture) and UIPanel: they keep their state; nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public Color color = Color.white;
	public int width = 100;
	public int height = 100;

	public void SetDimensions(int w, int h) {
		width = w;
		height = h;
	}
}

public class UILabel : UIWidget {
	public string text = "";
}

public class UISprite : UIWidget {
	public string spriteName = "";
	public float fillAmount = 1f;
}

public class UITexture : UIWidget {
	public Texture mainTexture;
}

public class UIPanel : MonoBehaviour {
	public Vector2 clipOffset;
}
