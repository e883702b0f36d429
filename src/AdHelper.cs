/*
 * Static entry points for ad actions; every method here has an empty body, so each call returns at
 * once and does nothing.
 */
using UnityEngine;

public class AdHelper : ScriptableObject
{
	public static void InitIMobileInterstatial ()
	{
	}

	public static void StartIMobileInterstatial ()
	{
	}

	public static void StopIMobileInterstatial ()
	{
	}
	public static void InitGamefeatIcon ()
	{
	}

	public static void AddGamefeatIcon ()
	{
	}

	public static void StartGamefeatIcon ()
	{
	}

	public static void StopGamefeatIcon ()
	{
	}

	public static void StartGamefeatWall ()
	{
	}

	public static void InitGamefeatInterstatial ()
	{
	}

	public static void StartGamefeatInterstatial ()
	{
	}

	public static void StopGamefeatInterstatial ()
	{
	}

}
