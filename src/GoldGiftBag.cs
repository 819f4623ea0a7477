/*
 * Holds one gold gift bag's id, gold, rmb and point values, each set and read through a pair of
 * methods.
 */
using UnityEngine;

public class GoldGiftBag : MonoBehaviour
{
	private int id;
	private int gold;
	private int rmb;
	private int point;
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{	
	}
 	
	public void SetId(int id)
	{
		this.id = id;
	}
	public int GetId()
	{
		return id;
	}
	public void SetGold(int gold)
	{
		this.gold = gold;
	}
	
	public int GetGold()
	{
		return gold;
	}
	
	/// <summary>
	/// Integer division by 100: 250 gives 2 and 99 gives 0. The point field is left unchanged.
	/// </summary>
	public void SetRmb(int point)
	{
		this.rmb = point / 100;
	}
	
	public int GetRmb()
	{
		return rmb;
	}
	
	public void SetPoint(int point)
	{
		this.point = point;
	}
	
	public int GetPoint()
	{
		return point;
	} 
}
