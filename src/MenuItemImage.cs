using UnityEngine;

/// <summary>
/// Adds no behaviour of its own, so plain images can take part in menu animations.
/// </summary>
public class MenuItemImage : MenuItem {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

}
