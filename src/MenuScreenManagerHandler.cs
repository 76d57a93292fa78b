/*
 * A lazily created, shared registry that maps names to MenuScreenManager instances.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuScreenManagerHandler 
{
	private static MenuScreenManagerHandler mInstance = null;

	private Dictionary<string,MenuScreenManager> mScreenManagers = new Dictionary<string, MenuScreenManager>();

	public static MenuScreenManagerHandler Instance
	{
		get
		{
			if(mInstance == null)
				mInstance = new MenuScreenManagerHandler();

			return mInstance;
		}
	}

	public void AddMenuScreenManager(string name,MenuScreenManager manager)
	{
		// Indexer assignment replaces any existing entry with this name instead of throwing.
		mScreenManagers[name] = manager;
	}

	public void RemoveScreenManager(string name)
	{
		mScreenManagers.Remove(name);
	}

	public MenuScreenManager GetMenuScreenManager(string name)
	{
		MenuScreenManager tMenuScreenManager = null;
		// Leaves the result null when the name is missing.
		mScreenManagers.TryGetValue(name,out tMenuScreenManager);
		return tMenuScreenManager;
	}
}
