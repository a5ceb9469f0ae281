// Stand-in for NGUI 3's NGUITools and BetterList<T>: the helpers the game calls (PlaySound,
// SetLayer, RandomRange) and a growable list whose buffer may be longer than its size.
using System;
using UnityEngine;

public static class NGUITools
{
	/// <summary>
	/// Plays the clip once on the AudioSource of the scene's AudioListener (adding a listener to
	/// the main camera, and a source to the listener, where missing) and returns that source; null
	/// when there is no clip, no volume or no active listener to play on.
	/// </summary>
	public static AudioSource PlaySound(AudioClip clip, float volume = 1f, float pitch = 1f)
	{
		if (clip == null || volume <= 0.01f) return null;
		AudioListener listener = UnityEngine.Object.FindObjectOfType<AudioListener>();
		if (listener == null)
		{
			Camera cam = Camera.main;
			if (cam == null) cam = UnityEngine.Object.FindObjectOfType<Camera>();
			if (cam != null) listener = cam.gameObject.AddComponent<AudioListener>();
		}
		if (listener == null || !listener.isActiveAndEnabled) return null;
		AudioSource source = listener.GetComponent<AudioSource>();
		if (source == null) source = listener.gameObject.AddComponent<AudioSource>();
		source.pitch = pitch;
		source.PlayOneShot(clip, volume);
		return source;
	}

	/// <summary>Puts the object and all its children on the layer.</summary>
	public static void SetLayer(GameObject go, int layer)
	{
		go.layer = layer;
		foreach (Transform child in go.transform) SetLayer(child.gameObject, layer);
	}

	/// <summary>A random int from min to max, both included.</summary>
	public static int RandomRange(int min, int max)
	{
		if (min >= max) return min;
		return UnityEngine.Random.Range(min, max + 1);
	}
}

public class BetterList<T>
{
	/// <summary>The items; only the first `size` entries are in the list.</summary>
	public T[] buffer;
	public int size;

	public void Add(T item)
	{
		if (buffer == null || size == buffer.Length) Array.Resize(ref buffer, Math.Max(8, size * 2));
		buffer[size++] = item;
	}
}
