/*
 * A level's saved progress: rank, record time, stars, lock, new flag and tasks.
 */
using UnityEngine;

public class LevelSaveData
{
	public int playerRank;
    public float recordTime;
    public int starCount;
    public bool isLock;
    public bool isNew;
    public LevelTask[] tasks;
}
