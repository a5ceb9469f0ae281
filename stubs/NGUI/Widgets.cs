// Stand-in for NGUI 3's widgets and panel: UIWidget, UILabel, UISprite and UIPanel hold the values
// the game sets and reads; nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	[SerializeField] private Color mColor = Color.white;
	[SerializeField] private int mDepth;
	[SerializeField] private int mWidth = 100;
	[SerializeField] private int mHeight = 100;

	public Color color { get { return mColor; } set { mColor = value; } }
	public float alpha { get { return mColor.a; } set { mColor.a = value; } }
	public int depth { get { return mDepth; } set { mDepth = value; } }
	public int width { get { return mWidth; } set { mWidth = value; } }
	public int height { get { return mHeight; } set { mHeight = value; } }
}

public class UILabel : UIWidget
{
	[SerializeField] private string mText = string.Empty;
	[SerializeField] private Color mGradientTop = Color.white;
	[SerializeField] private Color mGradientBottom = new Color(0.7f, 0.7f, 0.7f);

	public string text { get { return mText; } set { mText = value ?? string.Empty; } }
	public Color gradientTop { get { return mGradientTop; } set { mGradientTop = value; } }
	public Color gradientBottom { get { return mGradientBottom; } set { mGradientBottom = value; } }
}

public class UISprite : UIWidget
{
	[SerializeField] private string mSpriteName = string.Empty;
	[SerializeField] private float mFillAmount = 1f;

	public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }
	/// <summary>The filled part, 0 to 1.</summary>
	public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
}

public class UIDrawCall
{
	public enum Clipping { None, SoftClip, ConstrainButDontClip }
}

public class UIPanel : MonoBehaviour
{
	[SerializeField] private UIDrawCall.Clipping mClipping = UIDrawCall.Clipping.None;
	/// <summary>Center (x, y) and size (z, w) of the clipped area.</summary>
	[SerializeField] private Vector4 mClipRegion = new Vector4(0f, 0f, 300f, 200f);

	public UIDrawCall.Clipping clipping { get { return mClipping; } set { mClipping = value; } }

	/// <summary>The clipped area's size, or the screen's where the panel does not clip.</summary>
	public Vector2 GetViewSize()
	{
		if (mClipping == UIDrawCall.Clipping.None) return new Vector2(Screen.width, Screen.height);
		return new Vector2(mClipRegion.z, mClipRegion.w);
	}
}
