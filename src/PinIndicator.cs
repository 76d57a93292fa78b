/*
 * Shows which pins are still standing by switching each slot's sprite between the active and
 * inactive images.
 */
using UnityEngine;
using CAnimationFramework.CAction;
using System.Collections.Generic;

public class PinIndicator : MonoBehaviour
{
    public SpriteRenderer[] _PinIndicatorArray;
    public Sprite _ActiveSprite;
    public Sprite _DeActiveSprite;
    /////////////////////////////////////////////////////
    // Instance Methods

    public void UpdatePinIndicator(List<Pin> lsRemainingPinsList)
    {
        // Every slot is cleared first, so pins missing from the list read as knocked down.
        for (int i = 0; i < _PinIndicatorArray.Length; i++)
        {
            _PinIndicatorArray[i].sprite = _DeActiveSprite;
        }

        for (int i = 0; i < lsRemainingPinsList.Count; i++)
        {
            // Each pin's _PinNo is used as the slot index, so it must lie in 0 to Length - 1; an
            // empty list leaves every slot inactive.
            _PinIndicatorArray[lsRemainingPinsList[i]._PinNo].sprite = _ActiveSprite;
        }
    }

    public void ResetPinIndicator()
    {
        for (int i = 0; i < _PinIndicatorArray.Length; i++)
        {
            _PinIndicatorArray[i].sprite = _ActiveSprite;
        }
    }
}
