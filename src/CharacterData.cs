/*
 * Serializable per-character price, gift, gift count and prop index.
 */
using UnityEngine;
using System;

[Serializable]
public class CharacterData
{
	public CharacterName charName;

	public string name;

	public int item;

	public int gift;

	public int number;

	public int price;
}
