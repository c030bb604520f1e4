/*
 * Serializable drop table row: id, name and a dropout value.
 */
using UnityEngine;
using System;

[Serializable]
public class DropData 
{

	public int id;
	public string name;
    public int dropout;
}
