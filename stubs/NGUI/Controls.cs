// Stand-in for NGUI 3's controls and event camera: UIButton, UIToggle, UISlider, UIScrollBar and
// UICamera hold the state the game sets and reads. Taps are messages (OnPress, OnClick) that the
// host sends to the tapped object, as UICamera would.
using UnityEngine;

public class UIButton : MonoBehaviour
{
	[SerializeField] private string mNormalSprite;

	/// <summary>
	/// As NGUI: false while the component is disabled; otherwise the Collider's enabled flag where
	/// the object has a Collider, else the component's own. Setting it sets that flag.
	/// </summary>
	public bool isEnabled
	{
		get
		{
			Collider col = collider;
			return enabled && (col == null || col.enabled);
		}
		set
		{
			Collider col = collider;
			if (col != null) col.enabled = value;
			else enabled = value;
		}
	}

	/// <summary>The sprite shown in the normal state; setting it shows it on the button's UISprite.</summary>
	public string normalSprite
	{
		get { return mNormalSprite; }
		set
		{
			mNormalSprite = value;
			UISprite sprite = GetComponent<UISprite>();
			if (sprite != null) sprite.spriteName = value;
		}
	}
}

public class UIToggle : MonoBehaviour
{
	[SerializeField] private bool mValue;

	public bool value { get { return mValue; } set { mValue = value; } }
}

public class UISlider : MonoBehaviour
{
	[SerializeField] private float mValue = 1f;

	/// <summary>0 to 1.</summary>
	public float value { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
}

public class UIScrollBar : MonoBehaviour
{
	[SerializeField] private float mValue;

	/// <summary>The scrolled part, 0 to 1.</summary>
	public float value { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
}

public class UICamera : MonoBehaviour
{
	/// <summary>The layers whose objects receive taps.</summary>
	public LayerMask eventReceiverMask = -1;
}
