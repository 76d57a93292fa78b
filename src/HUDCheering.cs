/*
 * Shows a pop-up cheering message during play and removes its own screen when the message is done.
 * AnimateMessage picks the message and lazer sprites for the event type, plays the matching crowd
 * sounds, and runs a grow-then-shrink scale on the message through the shared action handler. When
 * that sequence ends, MessageAnimationComplete hides the optional texts and plays the panel's Exit
 * state, whose callback ExitComplete removes this screen from the Main screen manager. In
 * QuickStrike and PassAndPlay modes, banner ads are hidden at the start and shown again at the
 * end.
 */
using UnityEngine;
using CAnimationFramework.CAction;

public class HUDCheering : MenuItemManager
{
    public MenuItem _SFXPanel;
    public SpriteRenderer _Message;
    public SpriteRenderer _Lazer;
    public Sprite[] _MessageList;
    public Sprite[] _LazerSprites;
    public MenuItemText _UnlockedBall;
    public TextMesh _UnlockBallShadow;
    public MenuItemText _TrickShotNum;
    public TextMesh _TrickShotNumShadow;

    /// <summary>
    /// Handle of the running scale sequence, null when none is running, so StopMessageAnimation
    /// knows whether there is anything to stop.
    /// </summary>
    private CActionSet mMessageAnimationSet;
    /// <summary>
    /// Full-size scale of the message, read from the scene in Awake and used as the scale-up
    /// target.
    /// </summary>
    private Vector3 mMessageScale = new Vector3(0.0f, 0.0f, 0.0f);

    /////////////////////////////////////////////////////
    // Instance Methods
    private void Awake()
    {
        // Every child MenuItem is put in its Start state so nothing shows before the first
        // animation.
        MenuItem[] saChildren = gameObject.transform.GetComponentsInChildren<MenuItem>();

        foreach (MenuItem child in saChildren)
        {
            child.SetToState("Start");
        }
        // The scene's scale is saved before the message collapses to zero, because the pop-up
        // grows back to exactly this size.
        mMessageScale = _Message.transform.localScale;
        _Message.transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
    }

    public void AnimateMessage(eAnimatedMessageType ptype)
    {
        if (GamePlayHandler._CurrentGameMode == eGameMode.QuickStrike || GamePlayHandler._CurrentGameMode == eGameMode.PassAndPlay)
        {
            CAdmobHelper.Instance.BannerAdsSetHidden(true);
        }

        // Stopping any earlier sequence first lets a new message interrupt one still on screen,
        // rather than two sequences driving the same transform.
        StopMessageAnimation();

        // The enum value is used directly as an index, so _MessageList must be ordered to match
        // eAnimatedMessageType.
        _Message.sprite = _MessageList[(int)ptype];
        _SFXPanel.AnimationTo("Show");

        CAction msgScaleUpAction = CScaleTo.Scale(_Message.transform, mMessageScale, 1.0f);
        CAction msgEaseScaleUpAction = CEaseElastic.EaseWith(msgScaleUpAction, EaseType.EaseOut);

        CAction msgScaleDownAction = CScaleTo.Scale(_Message.transform, new Vector3(0.0f, 0.0f, 0.0f), 1.0f);
        CAction msgEaseScaleDownAction = CEaseElastic.EaseWith(msgScaleDownAction, EaseType.EaseIn);

        // The message grows for 1 second with an elastic ease-out, then shrinks to zero for 1
        // second with an ease-in, so MessageAnimationComplete runs about 2 seconds later.
        CAction msgSequence = CSequence.SequenceWithActions(msgEaseScaleUpAction, msgEaseScaleDownAction);

        mMessageAnimationSet = CActionSet.CreateWithMainAction(msgSequence, MessageAnimationComplete, eActionUpdateMode.Update, eActionTimeMode.FPSDependant);
        CSharedActionsHandler.Instance.RunActionSet(mMessageAnimationSet);

        // Lazer sprite by type: Strike uses 0, Great 1, Spare and Nice 2, Split 3, Miss 4, and
        // Ready, Retry and any other type 5, so _LazerSprites needs at least six entries.
        switch (ptype)
        {
            case eAnimatedMessageType.Strike:
                CSoundManager.Instance.SFXPlayer.Play(Common.SFX_CrowdCheer, 1.0f);
                CSoundManager.Instance.SFXPlayer.Play(Common.SFX_Strike, 1.0f);
                _Lazer.sprite = _LazerSprites[0];
                break;
            case eAnimatedMessageType.Spare:
                CSoundManager.Instance.SFXPlayer.Play(Common.SFX_CrowdCheer, 1.0f);
                _Lazer.sprite = _LazerSprites[2];
                break;
            case eAnimatedMessageType.Split:
                CSoundManager.Instance.SFXPlayer.Play(Common.SFX_Split, 1.0f);
                _Lazer.sprite = _LazerSprites[3];
                break;
            case eAnimatedMessageType.Miss:
                CSoundManager.Instance.SFXPlayer.Play(Common.SFX_CrowdBoo, 1.0f);
                _Lazer.sprite = _LazerSprites[4];
                break;
            case eAnimatedMessageType.Nice:
                CSoundManager.Instance.SFXPlayer.Play(Common.SFX_CrowdCheer, 1.0f);
                _Lazer.sprite = _LazerSprites[2];
                break;
            case eAnimatedMessageType.Great:
                CSoundManager.Instance.SFXPlayer.Play(Common.SFX_CrowdCheer, 1.0f);
                CSoundManager.Instance.SFXPlayer.Play(Common.SFX_Great, 1.0f);
                _Lazer.sprite = _LazerSprites[1];
                break;
            case eAnimatedMessageType.Ready:
                CSoundManager.Instance.SFXPlayer.Play(Common.SFX_CrowdCheer, 1.0f);
                _Lazer.sprite = _LazerSprites[5];
                break;

            case eAnimatedMessageType.Retry:
                CSoundManager.Instance.SFXPlayer.Play(Common.SFX_CrowdBoo, 1.0f);
                _Lazer.sprite = _LazerSprites[5];
                break;
            default:
                CSoundManager.Instance.SFXPlayer.Play(Common.SFX_CrowdCheer, 1.0f);
                _Lazer.sprite = _LazerSprites[5];
                break;
        }
    }

    private void MessageAnimationComplete()
    {
        mMessageAnimationSet = null;
        _UnlockedBall.AnimationTo("Start");
        _TrickShotNum.AnimationTo("Start");
        // The screen is removed only after the Exit animation ends, through ExitComplete, and not
        // here.
        _SFXPanel.AnimationTo("Exit", ExitComplete);
    }

    private void StopMessageAnimation()
    {
        if (mMessageAnimationSet != null)
        {
            CSharedActionsHandler.Instance.StopActionSet(mMessageAnimationSet);
            mMessageAnimationSet = null;
        }
    }

    private void ExitComplete()
    {
        _UnlockedBall.StopAnimating();
        _TrickShotNum.StopAnimating();

        MenuScreenManager menuScreenManager = MenuScreenManagerHandler.Instance.GetMenuScreenManager("Main");
        // After this HUD leaves the Main screen stack, the banner is shown again only in the modes
        // where AnimateMessage hid it.
        menuScreenManager.RemoveMenuScreen(this);

        if (GamePlayHandler._CurrentGameMode == eGameMode.QuickStrike || GamePlayHandler._CurrentGameMode == eGameMode.PassAndPlay)
        {
            CAdmobHelper.Instance.BannerAdsSetHidden(false);
        }
    }

    public void AnimateText(string textUnlockBall, string textTrickShotNumber)
    {
        // Each label and its shadow get the same string so the two stay matched; both texts are
        // sent back to Start when the message finishes.
        _UnlockedBall.SetText(textUnlockBall);
        _UnlockBallShadow.text = textUnlockBall;

        _TrickShotNum.SetText(textTrickShotNumber);
        _TrickShotNumShadow.text = textTrickShotNumber;

        _UnlockedBall.AnimationTo("Show");
        _TrickShotNum.AnimationTo("Show");
    }

}
