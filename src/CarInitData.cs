/*
 * Serializable per-car base stats and purchase prices, indexed by CarName value and read by
 * GameData as level-0 values.
 */
using UnityEngine;
using System;

[Serializable]
public class CarInitData
{
    public int id;

    public CarName carName;

    public string name;

    public float minSpeed;

	public float maxSpeed;

	public float acceleration;

	public float controllability;

	public float N2oSpeed;
	public float weight;    
    
    public int gold;

    public int gem;
}
