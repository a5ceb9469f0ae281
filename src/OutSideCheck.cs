/*
 * Resets any uncrashed motor that collides with this object and, for the player, also calls
 * PlayExeMessage.ErrorWay.
 */
using UnityEngine;

public class OutSideCheck : MonoBehaviour {

    void OnCollisionEnter(Collision other)
    {
        MotorInput input = other.transform.root.gameObject.GetComponent<MotorInput>();
        if(input)
        {
            if(!input.isCrash)
            {
                input.Reset(false);
                if(input.isPlayer)
                {
                    PlayExeMessage.instance.ErrorWay();
                }
            }
        }
    }
}
