/*
 * Keeps a lazily created singleton list of racers whose order is their race standing, and removes
 * racers from it when they are eliminated. Sort orders the list with MotorInput.Compare, and
 * standings are list index plus one, so they reflect positions only as of the last Sort.
 * Elimination reports the standing to PlayExeMessage, tells the race manager when the player is
 * removed, then calls the racer's own Eliminate.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class EliminateRank
{
    public List<MotorInput> racers;

    public EliminateRank()
    {
        racers = new List<MotorInput>();
    }

    static  EliminateRank eliminateRank;

    public void EliminateLast()
    {
        // Takes the last entry, the lowest standing after Sort; on an empty list the index -1
        // throws.
        EliminateThis(racers[racers.Count - 1], false);
    }

    public void EliminateThis(MotorInput toEliminate , bool isKilled)
    {
        // Racers not in the list, such as ones already eliminated, are ignored, so a repeated call
        // has no effect.
        if(racers.Contains(toEliminate))
        {
            // The standing is read before removal, since GetStandOf returns -1 once the racer is
            // gone.
            PlayExeMessage.instance.EliminatePlayer(GetStandOf(toEliminate), isKilled);
            if(toEliminate.isPlayer)
            {
                
                GameStaticData.myRaceManager.PlayerWasEliminate();
            }
            toEliminate.Eliminate();
            racers.Remove(toEliminate);
        }
    }

    public static EliminateRank Instance()
    {
        if(eliminateRank == null)
        {
            eliminateRank = new EliminateRank();
        }

        return eliminateRank;
    }

    public void Sort()
    {
        racers.Sort( new Comparison<MotorInput>(MotorInput.Compare));
    }

    public int GetPlayerStand()
    {
        // Returns 0 when the player is not in the list, because IndexOf gives -1.
        return racers.IndexOf(GameStaticData.inputPlayer) + 1;
    }

    public int GetStandOf(MotorInput input)
    {
        if(racers.Contains(input))
        {
            // The third entry in the list returns 3.
            return racers.IndexOf(input) + 1;
        }
        else
        {
            Debug.Log("no this input ,maybe it already eliminated! : " + input.name);
            return -1;
        }
        
        
    }

    public int GetTotalPlayer()
    {
        return racers.Count;
    }

    public void AddRacer(MotorInput input)
    {
        racers.Add(input);
    }
}
