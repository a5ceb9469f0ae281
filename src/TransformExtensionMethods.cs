/*
 * Each method copies the whole Vector3, changes one component and writes the copy back, because
 * position and Euler angles come back as struct copies. Setting a field on that copy would not
 * reach the Transform.
 */
using UnityEngine;

/// <summary>
/// Sets one component of a Transform's position or Euler angles and keeps the other two.
/// </summary>
public static class TransformExtensionMethods
{
	public static void SetPositionX(this Transform t, float v)
	{
		Vector3 position = t.position;
		position.x = v;
		t.position = position;
	}
	public static void SetPositionY(this Transform t, float v)
	{
		Vector3 position = t.position;
		position.y = v;
		t.position = position;
	}
	public static void SetPositionZ(this Transform t, float v)
	{
		Vector3 position = t.position;
		position.z = v;
		t.position = position;
	}
	/// <summary>
	/// The local angles are read back from the rotation, so the two kept components may return in a
	/// different but equal form.
	/// </summary>
	public static void SetLocalEulerAngleX(this Transform t, float v)
	{
		Vector3 angles = t.localEulerAngles;
		angles.x = v;
		t.localEulerAngles = angles;
	}
	public static void SetLocalEulerAngleY(this Transform t, float v)
	{
		Vector3 angles = t.localEulerAngles;
		angles.y = v;
		t.localEulerAngles = angles;
	}
	public static void SetLocalEulerAngleZ(this Transform t, float v)
	{
		Vector3 angles = t.localEulerAngles;
		angles.z = v;
		t.localEulerAngles = angles;
	}
	/// <summary>
	/// Works on world angles, unlike the three local setters.
	/// </summary>
	public static void SetEulerAngleZ(this Transform t, float v)
	{
		Vector3 angles = t.eulerAngles;
		angles.z = v;
		t.eulerAngles = angles;
	}
}
