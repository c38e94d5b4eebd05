using UnityEngine;

/// <summary>
/// Needs no behaviour beyond the base MilitaryState.
/// </summary>
public class OtherPlayerState : MilitaryState {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
