/*
 * Edit-mode component exposing save, load, remove and convert flags plus a menu item state.
 */
using UnityEngine;


[ExecuteInEditMode]
public class MenuEdit : MonoBehaviour {
	public bool _SaveData = false;
	public bool _LoadData = false;
	public bool _RemoveData = false;
	
	public bool _Convert = false;
	
	public eMenuItemState _StateName = eMenuItemState.Enter;
}
