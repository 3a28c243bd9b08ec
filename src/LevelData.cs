/*
 * One level's start pose, speed, engine power, nozzle tilt, gear and checkpoints.
 */
using UnityEngine;

[System.Serializable]
public class LevelData
{
	public Transform startPos;
	public float startSpeed, startEnginePower, startEngineTilt;
	public bool startingLandingGearOn;
	public Transform[] checkPointPos;
	public Collider[] checkPosCol;
}
