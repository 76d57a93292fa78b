/*
 * Multi-state toggle menu item that shows one sprite from _StateImages per state. Highlighting
 * enlarges it and previews the next state's image, and returning to normal restores the current
 * image and scale. Selecting it hands the toggle to the manager's OnToggle. Disabling swaps to the
 * disabled image and turns off any 3D or 2D collider.
 */
using UnityEngine;

public class MenuItemToggle : MenuItem {

	public Sprite[] _StateImages;
	
	public Sprite _DisabledStateImage;
	public bool _IsDisabled = false;
	public Sprite _DisableOverlay;

	private SpriteRenderer mSpriteRenderer;
	
	public int _CurrentIndex = 0;
	
	public float _HighLightScale = 1.1f;
	public Color _HighLightColor = new Color(1f,1f,1f,1.0f);
	public Color _NormalColor = new Color(0.75f,0.75f,0.75f,1.0f);
	
	public enum eButtonState
	{
		Highlight = 0,
		Normal = 1,
		Disabled = 2,
	}
	private eButtonState meState = eButtonState.Normal;
	
	private Vector3 mOriginalScale = new Vector3(1.0f, 1.0f, 1.0f);
	
	#region UnityFunctions
	void Awake()
	{
		mSpriteRenderer = gameObject.GetComponent<SpriteRenderer>();
		
		meType = eMenuItemType.Toggle;
	}
	#endregion
	
	public void SetToggleIndex( int index )
	{
		mSpriteRenderer = gameObject.GetComponent<SpriteRenderer>();

		// Wraps large values, so 7 with three images becomes 1. A negative index keeps its sign
		// under C# %, fails the check and is ignored. An empty array throws on the modulo.
		index = index % _StateImages.Length;
		if(index < _StateImages.Length && index >= 0)
		{
			_CurrentIndex = index;
			mSpriteRenderer.sprite = _StateImages[_CurrentIndex];
		}
	}
	
	public void IncrementIndex()
	{
		_CurrentIndex++;
        // Cycles back to 0 after the last image: with three images, 2 becomes 0.
        _CurrentIndex %= _StateImages.Length;
        if (_CurrentIndex < _StateImages.Length && _CurrentIndex >= 0)
		{
			mSpriteRenderer.sprite = _StateImages[_CurrentIndex];
		}
	}
	
	public override void HighLight()
	{
		if(!_IsDisabled)
		{
			if(meState != eButtonState.Normal)
			{
				return;
			}
			
			mOriginalScale = this.gameObject.transform.localScale;
			
			Vector3 newScale = mOriginalScale;
			
			newScale *= _HighLightScale;
			
			this.gameObject.transform.localScale = newScale;
			
			meState = eButtonState.Highlight;
			// Previews the image the next increment would show; at index 2 of 3 this is image 0.
			mSpriteRenderer.sprite = _StateImages[(_CurrentIndex + 1)%_StateImages.Length];
		}
	}
	
	public override void SetToNormal()
	{
		if(!_IsDisabled)
		{
			if(meState != eButtonState.Highlight)
			{
				return;
			}
			
			this.gameObject.transform.localScale = mOriginalScale;
			
			
			meState = eButtonState.Normal;
			mSpriteRenderer.sprite = _StateImages[_CurrentIndex];
		}
	}
	
	public override void WasSelected()
	{
		if(!_IsDisabled)
		{
			if(_MenuItemManager != null)
			{
				// The index is not advanced here; the manager receives the toggle to act on.
				_MenuItemManager.OnToggle(this);
			}
		}
	}
	
	public override void SetDisabled(bool disabled)
	{
		mSpriteRenderer = gameObject.GetComponent<SpriteRenderer>();
		
		_IsDisabled = disabled;
		
		if(_IsDisabled)
		{
			mSpriteRenderer.sprite = _DisabledStateImage;
			Collider mCollider = GetComponent<Collider>();
			if(mCollider != null)
			{
				mCollider.enabled = false;
			}
			
			Collider2D mCollider2D = GetComponent<Collider2D>();
			if(mCollider2D != null)
			{
				mCollider2D.enabled = false;
			}
		}
		else
		{
			// Re-enabling restores the current state's image rather than a separate normal sprite.
			mSpriteRenderer.sprite = _StateImages[_CurrentIndex];
			Collider mCollider = GetComponent<Collider>();
			if(mCollider != null)
			{
				mCollider.enabled = true;
			}
			
			Collider2D mCollider2D = GetComponent<Collider2D>();
			if(mCollider2D != null)
			{
				mCollider2D.enabled = true;
			}
		}
	}
}
