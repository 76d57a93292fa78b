/*
 * Base class for one menu screen. Initialize gathers the child MenuItems, binds them to this
 * manager and picks the view camera. Entry and exit animations count how many items started and
 * how many callbacks came back, and call the overridable completion hook once the counts meet;
 * input is ignored until then. Every frame Update polls the back-button hook, then follows one
 * press by 2D raycast: pressing highlights one of this manager's items, dragging moves the
 * highlight, and releasing over the same item selects it.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuItemManager : MonoBehaviour 
{
	[HideInInspector]	public MenuScreenManager _ScreenManager = null;
	public string _BackToScreen = string.Empty;

	protected List<MenuItem> mMenuItems = new List<MenuItem>();
	/// <summary>
	/// The number of items that started the current entry or exit animation, compared against
	/// miAnimationCallBacks.
	/// </summary>
	protected int miActiveItems = 0;
	protected int miAnimationCallBacks = 0;
	protected bool mbIsAnimating = false;
	protected Camera mCamera = null;
	private MenuItem mCurrentItem = null;
	private RaycastHit2D tHit2D;
	private bool mbTouchActive = false;
	
	public virtual void Initialize(Camera viewCamera)
	{
		MenuItem [] tMenuItems = gameObject.transform.GetComponentsInChildren<MenuItem>();
		for(int i=0;i<tMenuItems.Length;i++)
		{
			tMenuItems[i].Initialize(this);
			mMenuItems.Add(tMenuItems[i]);
		}
		if(viewCamera ==null)
		{
	     	mCamera = Camera.main;
		}
		else
		{
			mCamera = viewCamera;
		}
	}
	
	public void DoEntryAnimation()
	{
		// Both counters reset here. If no item starts animating, mbIsAnimating is left unchanged
		// and the completion hook is never called.
		miActiveItems = 0;
		miAnimationCallBacks = 0;
		for(int i=0;i<mMenuItems.Count;i++)
		{
			if(mMenuItems[i].gameObject.activeInHierarchy)
		    	miActiveItems += mMenuItems[i].AnimationTo("Enter",ItemEntryAnimationComplete);
		}
		if(miActiveItems>0)
		{
			mbIsAnimating = true;
		}
	}
	
	private void ItemEntryAnimationComplete()
	{
		miAnimationCallBacks++;
		// For example, if 3 items started, the third callback ends the animation and calls the
		// hook.
		if(miAnimationCallBacks>=miActiveItems)
		{
			mbIsAnimating = false;
			OnEntryAnimCompleted();
		}
	}

	public void DoExitAnimation()
	{
		miActiveItems = 0;
		miAnimationCallBacks = 0;
		for(int i=0;i<mMenuItems.Count;i++)
		{
			if(mMenuItems[i].gameObject.activeInHierarchy)
		    	miActiveItems += mMenuItems[i].AnimationTo("Exit",ItemExitAnimationComplete);
		}
		if(miActiveItems>0)
		{
			mbIsAnimating = true;
		}
	}
	
	private void ItemExitAnimationComplete()
	{
		miAnimationCallBacks++;
		if(miAnimationCallBacks>=miActiveItems)
		{
			mbIsAnimating = false;
			OnExitAnimCompleted();
		}
	}

	public virtual void OnEntryAnimCompleted()
	{
	}

	public virtual void OnExitAnimCompleted()
	{
	}

	/// <summary>
	/// Runs every frame before click handling; subclasses override it.
	/// </summary>
	public virtual void CheckBackButtonPressed()
	{
	}

	public virtual void ButtonClickedName(string buttonName)
	{
		Debug.Log("Button Clciked " + buttonName );
	}

	public virtual void OnToggle(MenuItemToggle button)
	{
		Debug.Log("Toggle Clciked " + button.name );
	}

	void Update()
	{
		CheckBackButtonPressed();
		CheckButtonClicked();
	}

	public virtual bool CheckButtonClicked()
	{
		if(mbIsAnimating)
		{
			// Presses made during an entry or exit animation are dropped rather than queued.
			return false;
		}
		bool bDidHandleClick = false;
		if(!mbTouchActive && Input.GetMouseButtonDown(0))
		{
			//find Item touched.
			Ray tTouch = mCamera.ScreenPointToRay(Input.mousePosition);
			tHit2D = Physics2D.Raycast(tTouch.origin,tTouch.direction,mCamera.farClipPlane,mCamera.cullingMask);
			if(tHit2D.transform != null)
			{
				MenuItem tMenuItem = tHit2D.transform.GetComponent<MenuItem>();
				// Items that belong to another manager, such as an overlapping screen, are
				// ignored.
				if(tMenuItem!=null && tMenuItem._MenuItemManager == this)
				{
					//We prefer manager's own items 
					mCurrentItem = tMenuItem;
					mCurrentItem.HighLight();
					mbTouchActive = true;
					bDidHandleClick = true;
				}
			}
		}
		else if(mbTouchActive)
		{
			// Releasing always ends the press. Selection happens only when the release lands on
			// the item still highlighted.
			if(Input.GetMouseButtonUp(0))
			{
				mbTouchActive = false;
				Ray tTouch = mCamera.ScreenPointToRay(Input.mousePosition);
				tHit2D = Physics2D.Raycast(tTouch.origin,tTouch.direction,mCamera.farClipPlane,mCamera.cullingMask);
				if(tHit2D.transform != null)
				{
					MenuItem tMenuItem = tHit2D.transform.GetComponent<MenuItem>();
					if(tMenuItem == mCurrentItem && tMenuItem != null)
					{
						mCurrentItem.SetToNormal();
						mCurrentItem.WasSelected();
						mCurrentItem = null;
						bDidHandleClick = true;
					}
				}
			}
			else if(Input.GetMouseButton(0))
			{
				Ray tTouch = mCamera.ScreenPointToRay(Input.mousePosition);
				tHit2D = Physics2D.Raycast(tTouch.origin,tTouch.direction,mCamera.farClipPlane,mCamera.cullingMask);
				
				if(tHit2D.transform !=null )
				{
					MenuItem tMenuItem = tHit2D.transform.GetComponent<MenuItem>();
					// Another manager's item counts as outside, as on press.
					if(tMenuItem != null && tMenuItem._MenuItemManager != this)
						tMenuItem = null;
					// While the pointer is held down, the highlight follows it between this
					// manager's items.
					if( tMenuItem != mCurrentItem)
					{
						if(mCurrentItem != null)
						{
							mCurrentItem.SetToNormal();
						}
						mCurrentItem = tMenuItem;
						if(mCurrentItem!=null)
						{
							mCurrentItem.HighLight();
						}
						bDidHandleClick = true;
					}
				}
				else if(tHit2D.transform == null && mCurrentItem != null)
				{
					//touched outside the button.
					mCurrentItem.SetToNormal();
					mCurrentItem = null;
					bDidHandleClick = false;
				}
			}
		}
		return bDidHandleClick;
	}
}
