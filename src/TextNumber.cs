using UnityEngine;

/// <summary>
/// Only carries a number for other components to read; it has no behaviour.
/// </summary>
public class TextNumber : MonoBehaviour {
	public int number;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
