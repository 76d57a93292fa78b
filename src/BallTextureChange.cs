using System;
using CAnimationFramework.CAction;
using UnityEngine;

/// <summary>
/// Gives the ball one of _NumberOfBalls textures at start and a new random one each time it is
/// tapped.
/// </summary>
public class BallTextureChange : MonoBehaviour
{
	//*******************
	// Objects
	//*******************
	public int _NumberOfBalls = 21;
	
	
	//*******************
	// Default Unity Functions
	//*******************
	private void Start()
	{
		// Allocate number for texture
		int iBallTextureNo = UnityEngine.Random.Range(0, _NumberOfBalls); 

		// Random.Range with ints excludes the max, so textures Ball0 to Ball(_NumberOfBalls-1)
		// must exist under Resources/BallTextures; a missing one gives a null texture.
		GetComponent<MeshRenderer>().material.mainTexture = Resources.Load(Common.BallTexturePath + iBallTextureNo) as Texture;
	}

	private void Update()
	{
		// If screen is pressed
		if(Input.GetMouseButtonDown(0)) 
		{ 
			// Cast a ray from the screen
			RaycastHit hit; 
			// Looks the camera up by name on every press; a scene without "UICamera" throws here.
			Ray ray = GameObject.Find("UICamera").GetComponent<Camera>().ScreenPointToRay( new Vector3(Input.mousePosition.x, Input.mousePosition.y, 1) );
		   
			// if ball is touched
			if (Physics.Raycast (ray, out hit) && hit.collider != null && hit.collider.name == "MenuBall") 
			{ 
				// Any object named "MenuBall" triggers the change, not only this one.
				int iBallTextureNo = UnityEngine.Random.Range(0, _NumberOfBalls); 
				GetComponent<MeshRenderer>().material.mainTexture = Resources.Load(Common.BallTexturePath + iBallTextureNo) as Texture;
			} 
		} 
	}
}
