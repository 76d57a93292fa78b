/*
 * Registers itself under _Name in the shared handler on Awake, and loads _DefaultScreen on Start.
 * LoadScreen clones a screen prefab from _MenuScreens by name in front of the UI camera,
 * initializes its MenuItemManager with that camera, and tracks it as active. The removal methods
 * destroy tracked screens. On destroy it unregisters only while it is still the manager registered
 * for its name.
 */
using UnityEngine;
using System.Collections.Generic;

//main attach object
public class MenuScreenManager : MonoBehaviour 
{
	public Camera _UICamera;	
	public GameObject[] _MenuScreens = null;		
	public string _DefaultScreen;		
	public string _UserData = null;
	public string _Name = "Main";

	private List<MenuItemManager> _ActiveItemManagers = new List<MenuItemManager>();

	void Awake()
	{
		MenuScreenManagerHandler.Instance.AddMenuScreenManager(_Name,this);
	}

	void Start()
	{
		if(_DefaultScreen!= string.Empty && _DefaultScreen != null)
		{
			LoadScreen(_DefaultScreen,10f);
		}
	}

	public MenuItemManager LoadScreen(string screenName,float zPos=10f)
	{
		GameObject tTempScreen = null;
		MenuItemManager tMenuItemManager = null;

		float tCameraPos = 10f;
		for(int i=0;i<_MenuScreens.Length;i++)
		{
			// If names repeat, the last match wins. zPos applies only when a match is found.
			if(_MenuScreens[i].name == screenName)
			{
				tTempScreen = _MenuScreens[i];
				tCameraPos = zPos;//move the object to its actual pos in the world
			}
		}

		if(tTempScreen != null)
		{	
			// Placed tCameraPos units along the camera's forward axis. For example, a camera at
			// z=-10 looking down +z with zPos 10 puts the screen at z=0.
			GameObject tScreen = GameObject.Instantiate(tTempScreen,_UICamera.transform.position+_UICamera.transform.forward*tCameraPos,Quaternion.identity);

			tMenuItemManager = tScreen.GetComponent<MenuItemManager>();
			// Unity names clones with a "(Clone)" suffix; renaming to the prefab name lets
			// GetActiveMenuItemManager find the screen.
			tMenuItemManager.name = tTempScreen.name;
			tMenuItemManager.Initialize(_UICamera);
			_ActiveItemManagers.Add(tMenuItemManager);
		}
		return tMenuItemManager;
	}

	public MenuItemManager GetActiveMenuItemManager(string itemManagerName)
	{
		MenuItemManager tResponse = null;
		for(int i=0;i<_ActiveItemManagers.Count;i++)
		{
			// If names repeat, the last matching manager is returned.
			if(_ActiveItemManagers[i].name == itemManagerName)
			{
				tResponse = _ActiveItemManagers[i];
			}
		}
		return tResponse;
	}

	public void RemoveMenuScreen(string screenName)
	{
		if(screenName!=null && screenName!=string.Empty)
		{
			MenuItemManager tTemp = GetActiveMenuItemManager(screenName);
			if(tTemp!=null && _ActiveItemManagers.Contains(tTemp))
			{
				_ActiveItemManagers.Remove(tTemp);
				Destroy(tTemp.gameObject);
			}
		}
	}

	public void RemoveMenuScreen(MenuItemManager screen)
	{
		if(screen!=null && _ActiveItemManagers.Contains(screen))
		{
			_ActiveItemManagers.Remove(screen);
			Destroy(screen.gameObject);
		}
	}

	public void RemoveAllScreens()
	{
		for(int i=0;i<_ActiveItemManagers.Count;i++)
		{
			Destroy(_ActiveItemManagers[i].gameObject);
		}
		_ActiveItemManagers.Clear();
	}

	void OnDestroy()
	{
		// Stops this manager from unregistering a newer one that was registered under the same
		// name.
		if(MenuScreenManagerHandler.Instance.GetMenuScreenManager(_Name) == this)
			MenuScreenManagerHandler.Instance.RemoveScreenManager(_Name);
	}
}
