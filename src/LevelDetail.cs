/*
 * Holds one track's settings. Start unlocks it when LevelCleared is at least its ID. GetNextLevel
 * builds the following track one unit faster, with power time 0.5 lower and clamped to 2–5; from
 * 2.2 that gives 1.7, raised to 2.
 */
using UnityEngine;

public class LevelDetail : MonoBehaviour {

	public int LevelID;
	public string LevelName;
	public bool isLevelLocked;
	public float speed;
	public float powerTime;

	public void Start () 
	{
		if(GameManager.LevelCleared >= LevelID)
			isLevelLocked = false;
		else
			isLevelLocked = true;
	}

	public LevelDetail GetNextLevel()
	{
		LevelDetail level = new LevelDetail();
		level.LevelID = LevelID+1;
		level.LevelName = "Track "+level.LevelID.ToString();
		level.speed = speed +1f;
		level.isLevelLocked = false;
		level.powerTime = powerTime-0.5f;
		level.powerTime = Mathf.Clamp(level.powerTime,2f,5f);
		return level;
	}

}
