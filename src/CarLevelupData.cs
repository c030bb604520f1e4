/*
 * Serializable per-car upgrade tables; GameData reads the stat arrays at index level-1 and the
 * price and item-count arrays at index level.
 */
using UnityEngine;
using System;

[Serializable]
public class CarLevelupData
{

    public CarName carName;


    public float[] speed;              //基础车速1

    public int[] sPrice;
    public float[] acceleration;       //加速度2

    public int[] aPrice;
    public float[] controllability;    //操控3

    public int[] cPrice;
    public float[] n2oSpeed;           //n2o喷射速度4

    public int[] nPrice;
    public float[] weight;             //车重5

    public int[] wPrice;
    public int[] specItemNum;

    public int[] comItemNum;


}
