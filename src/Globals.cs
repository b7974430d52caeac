/*
 * Shared iPhone X flag and a trimmed, case-insensitive string comparison.
 */
using UnityEngine;

public class Globals 
{
	public Globals()
	{
		
	}
	
	public static bool Equals(string s1, string s2)
	{
		return s1.Trim().ToLower().Equals(s2.Trim().ToLower());
	}

	public static bool bIsIphoneX= false;
}
