/*
 * Stores a Renderer and a Transform reference that are hidden in the inspector; nothing in this
 * class assigns them.
 */
using UnityEngine;

public class T4MBillBObjSC : MonoBehaviour {
	[HideInInspector]
	public Renderer Render;
	[HideInInspector]
	public Transform Transf;
}
