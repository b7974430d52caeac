/*
 * A serializable pair of integers, a cost and its value.
 */
using UnityEngine;


[System.Serializable]
public class CostValue{

	public int cost;
	public int value;
}
