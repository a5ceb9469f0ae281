/*
 * When the player's root enters the trigger, hides the coin, points the pickup effect at the
 * entering transform, shows the effect and reports the pickup; Reset shows the coin again and
 * hides the effect.
 */
using UnityEngine;

public class Coin : MonoBehaviour {

    public GameObject coin;
    public FollowTrans effect;
    
    /// <summary>
    /// Used here only to draw the selection gizmo.
    /// </summary>
    public float radius = 20f;
	
	void OnTriggerEnter(Collider other)
    {
        // The activeSelf check stops a collected coin from counting again before Reset.
        if(coin.activeSelf && other.transform.root.tag == "Player")
        {
            coin.SetActive(false);
            effect.target = other.transform;
            effect.gameObject.SetActive(true);
            PlayExeMessage.instance.CollectGetCoin();
        }
    }

    void Reset()
    {
        coin.SetActive(true);
        effect.gameObject.SetActive(false);
    }

    void Update()
    {
    }

    void OnDrawGizmosSelected()
    {
        Gizmos.DrawWireSphere(transform.position, radius);
    }

}
