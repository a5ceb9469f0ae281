/*
 * Registers itself as the minimap camera. Each frame it moves over the player's x and z at its own
 * height, looks straight down and turns with the player's heading.
 */
using UnityEngine;

public class MinimapCamera : MonoBehaviour {
	
	private GameObject player;

	void Start () 
	{
		GameStaticData.miniMapCamera = gameObject;
	}

	void Update () 
	{
		if(!player)
		{
			player = GameStaticData.player;
			return;
		}

		transform.SetPositionX(player.transform.position.x);
		transform.SetPositionZ(player.transform.position.z);
		transform.eulerAngles = new Vector3(90, player.transform.eulerAngles.y, 0);
	}
}
