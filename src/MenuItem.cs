/*
 * Base class for menu items. It stores the owning manager and forwards animation requests to an
 * optional MenuItemAnimation on the same object. The highlight, normal, disabled and selection
 * hooks do nothing until a subclass overrides them.
 */
using UnityEngine;
using System;

public class MenuItem : MonoBehaviour {
	
	[HideInInspector]
	public MenuItemManager _MenuItemManager;

	protected eMenuItemType meType;
	
	public virtual void Initialize( MenuItemManager manager )
	{
		_MenuItemManager = manager;
	}
	
	/// <summary>
	/// Returns 1 when the MenuItemAnimation component accepts animationName, and 0 when it rejects
	/// it or the component is absent.
	/// </summary>
	public virtual int AnimationTo( string animationName, Action callBack = null )
	{
		int numberOfAnimatingAnimations = 0;
		
		MenuItemAnimation currentAnimation = gameObject.GetComponent<MenuItemAnimation>();
		if(currentAnimation != null)
		{
			if(currentAnimation.AnimationTo(animationName, callBack))
			{
				numberOfAnimatingAnimations++;
			}
		}
		
		return numberOfAnimatingAnimations;
	}

	public virtual void StopAnimating()
	{
		MenuItemAnimation animation = gameObject.GetComponent<MenuItemAnimation>();
		if(animation != null)
		{
			animation.StopAnimating();
		}
	}
	
	public virtual void HighLight()
	{
		
	}
	
	public virtual void SetToNormal()
	{
		
	}
	
	public virtual void SetDisabled(bool disabled)
	{
		
	}
	
	public virtual void WasSelected()
	{
		
	}
	
	public virtual void SetToState(string animationState)
	{
		MenuItemAnimation animationController = gameObject.GetComponent<MenuItemAnimation>();
		if(animationController != null) 
		{
			animationController.SetToState(animationState);
		}
	}
}
