using UnityEngine;

/// <summary>
/// Pause panel with no behaviour of its own beyond BaseUI.
/// </summary>
public class PausePanel : BaseUI {
		
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
