/*
 * Static fields holding the house and door indices set by the player's latest door collision.
 */
using UnityEngine;

public class GameConstants 
{
	public static int HouseNo = 0;
	public static int doorNo = 0;
}
