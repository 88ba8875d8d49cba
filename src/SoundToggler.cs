/*
 * Holds a fade time; its start and trigger callbacks have empty bodies.
 */
using UnityEngine;

public class SoundToggler : MonoBehaviour {
	
	SoundController SoundTogglerCSharp;
	public float fadeTime=1f;
	// Use this for initialization
	void Start () {
		
	}
	
	void OnTriggerEnter()
	{
	}
	
	void OnTriggerExit()
	{
	}
}
