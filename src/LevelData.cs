/*
 * Serializable per-level settings read by GameData; cars lists AI cars only, and reward1-3 pay out
 * by star count.
 */
using UnityEngine;
using System;

[Serializable]
public class LevelData
{
	public int id;
	public int scene;
	public int path;
	public GameType gameType;
	public int lap;
	public int reward1;
	public int reward2;
	public int reward3;
	public int[] drops;    //item drop range
	public int[] cars;
	public int[] carsLevel;
	

	public int[] characters;
	
	public int star;
}
