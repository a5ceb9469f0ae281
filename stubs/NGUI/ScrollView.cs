// Stand-in for NGUI 3's scrolling: UIScrollView (a holder the game switches on and off),
// SpringPanel (springs its panel's localPosition to a target, then calls onFinished) and
// UICenterOnChild (on enable, springs the panel above so that the nearest child is centered).
using System;
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
}

public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished();

	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	/// <summary>Called once the panel has arrived; the spring has disabled itself by then.</summary>
	[NonSerialized] public OnFinished onFinished;

	/// <summary>Springs the object (adding a SpringPanel if it has none) toward `pos` with the given strength.</summary>
	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.enabled = true;
		return sp;
	}

	/// <summary>Each frame closes part of the gap (more with strength), on unscaled time; within 0.1 it snaps and stops.</summary>
	private void Update()
	{
		Vector3 now = Vector3.Lerp(transform.localPosition, target, 1f - Mathf.Exp(-strength * Time.unscaledDeltaTime));
		if ((now - target).sqrMagnitude >= 0.01f)
		{
			transform.localPosition = now;
			return;
		}
		transform.localPosition = target;
		enabled = false;
		if (onFinished != null) onFinished();
	}
}

public class UICenterOnChild : MonoBehaviour
{
	private const float springStrength = 8f;

	private void OnEnable() { Recenter(); }

	/// <summary>
	/// Finds the UIPanel above, takes the active child of this object nearest to the panel's view
	/// center (the panel's parent origin, where the view sits) and springs the panel to center it.
	/// </summary>
	private void Recenter()
	{
		UIPanel panel = GetComponentInParent<UIPanel>();
		if (panel == null) return;
		Transform pt = panel.transform;
		Vector3 best = Vector3.zero;
		float bestDistance = float.MaxValue;
		foreach (Transform child in transform)
		{
			if (!child.gameObject.activeInHierarchy) continue;
			Vector3 local = pt.InverseTransformPoint(child.position);
			local.z = 0f;
			float distance = (local + new Vector3(pt.localPosition.x, pt.localPosition.y, 0f)).sqrMagnitude;
			if (distance >= bestDistance) continue;
			bestDistance = distance;
			best = local;
		}
		if (bestDistance == float.MaxValue) return;
		SpringPanel.Begin(panel.gameObject, new Vector3(-best.x, -best.y, pt.localPosition.z), springStrength);
	}
}
