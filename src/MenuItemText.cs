/*
 * Text menu item that writes the same string to its TextMesh and to an optional shadow copy.
 */
using UnityEngine;

public class MenuItemText : MenuItem {
	TextMesh mTextMesh;
	
	public TextMesh _TextMeshShadow;
	
	void Awake()
	{
		mTextMesh = gameObject.GetComponent<TextMesh>();
    }
	
	public void SetText( string text )
	{
		mTextMesh.text = text;
		if(_TextMeshShadow != null)
		{
			_TextMeshShadow.text = text;
		}
	}
}
