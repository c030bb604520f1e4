/*
 * Serializable record of one prop's id, description, price and probabilities. ToString joins id,
 * introduce, price and probability with spaces.
 */
using UnityEngine;

[System.Serializable]
public class PropData
{
    public int id;
    public string introduce;
    public float price;
    public float probability;
    public float probabilitySum;
    public string name;
    public override string ToString()
    {
        return id + " " + introduce + " " + price + " " + probability;
    }
}
