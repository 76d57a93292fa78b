/*
 * Sprite button menu item with normal, highlighted and disabled looks. Highlighting enlarges it
 * and swaps to the clicked image, and returning to normal restores the saved scale and image.
 * Selecting it reports its object name to the manager and plays a click sound. Disabling swaps the
 * image, turns off any 3D or 2D collider and shows the overlay.
 */
using UnityEngine;

public class MenuItemButton : MenuItem {
	public string _ClickSoundFX = string.Empty;

	public Sprite _NormalStateImage;
	public Sprite _ClickedStateImage;

	public Sprite _DisabledStateImage;
	public bool _IsDisabled = false;
    public SpriteRenderer _DisabledOverLay;
    public TextMesh _OverlayText;
	private SpriteRenderer mSpriteRenderer;
	
	public float _HighLightScale = 1.1f;
	public Color _HighLightColor = new Color(1f,1f,1f,1.0f);
	public Color _NormalColor = new Color(0.75f,0.75f,0.75f,1.0f);
	
	public enum eButtonState
	{
		Highlight = 0,
		Normal = 1,
		Disabled = 2
	}
	/// <summary>
	/// Tracks highlight versus normal; SetDisabled only sets _IsDisabled and leaves this unchanged.
	/// </summary>
	private eButtonState meState = eButtonState.Normal;
	
	private Vector3 mOriginalScale = new Vector3(1.0f, 1.0f, 1.0f);

	#region UnityFunctions
	void Awake()
	{
		mSpriteRenderer = gameObject.GetComponent<SpriteRenderer>();
        SetDisabledOverLay();
	}
	#endregion


	public override void HighLight()
	{
		if(!_IsDisabled)
		{
			// Highlighting only starts from Normal, so the saved scale is never an already
			// enlarged one. With 1.1, a scale of 2 becomes 2.2 rather than compounding to 2.42.
			if(meState != eButtonState.Normal)
			{
				return;
			}
			
			mOriginalScale = this.gameObject.transform.localScale;
			
			Vector3 newScale = mOriginalScale;
			
			newScale *= _HighLightScale;
			
			this.gameObject.transform.localScale = newScale;
			
			meState = eButtonState.Highlight;
			mSpriteRenderer.sprite = _ClickedStateImage;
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
			mSpriteRenderer.sprite = _NormalStateImage;
		}
	}
	
	public override void WasSelected()
	{
		if(!_IsDisabled)
		{
			// Nothing happens, not even the sound, when no manager was given through Initialize.
			if(_MenuItemManager != null)
			{
				_MenuItemManager.ButtonClickedName(this.gameObject.name);
				// An empty name picks the shared default click sound.
				if(_ClickSoundFX == string.Empty)
				{
					CSoundManager.Instance.SFXPlayer.Play(Common.SFX_DefaultClick);
				}
				else
				{
					CSoundManager.Instance.SFXPlayer.Play(_ClickSoundFX);
				}
			}
		}
	}
	
	public override void SetDisabled(bool disabled)
	{
		// Fetched again so this works even when called before Awake has cached the renderer.
		mSpriteRenderer = gameObject.GetComponent<SpriteRenderer>();
		
		_IsDisabled = disabled;
		
		if(_IsDisabled)
		{
			mSpriteRenderer.sprite = _DisabledStateImage;
			Collider mCollider = GetComponent<Collider>();
            if (mCollider != null)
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
			mSpriteRenderer.sprite = _NormalStateImage;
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
        SetDisabledOverLay();
	}

    private void SetDisabledOverLay()
    {
        if (_DisabledOverLay != null)
        {
            // Only alpha changes: 1 shows the overlay when disabled and 0 hides it, keeping its
            // RGB.
            Color mOverlayColor = _DisabledOverLay.color;
            if (_IsDisabled)
            {
                mOverlayColor.a = 1.0f;
            }
            else
            {
                mOverlayColor.a = 0.0f;
            }
            _DisabledOverLay.color = mOverlayColor;
        }
    }
}
