using UnityEngine;

// This file contains all the custom defined Enums used in the game


// This enum define, in which game mode player has played eg. CareerMode or FreeMode
public enum GameMode
{
	FreeMode,
	CareerMode
}
