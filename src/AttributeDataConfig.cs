/*
 * Level-scaled HP and attack values, plus the attack's hurt type and stun duration.
 */
using UnityEngine;

[System.Serializable]
public class AttributeDataConfig 
{
    public int hpBasic;
    public int hpAddWithLv;
    
    public int attackBasic;
    public int attackAddWithLv;
	
	public HurtType attackType;
	public float attackDizzyTime;
	
	/// <summary>
	/// Growth is linear: hpBasic 100, hpAddWithLv 10 and lv 5 give 150, and GetAttack uses the same
	/// formula.
	/// </summary>
	public int GetHp(int lv)
	{
		return hpBasic + hpAddWithLv * lv;
	}
	
	public int GetAttack(int lv)
	{
		return attackBasic + attackAddWithLv * lv;
	}
}
