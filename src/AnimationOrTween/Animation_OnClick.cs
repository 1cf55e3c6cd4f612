using UnityEngine;

namespace AnimationOrTween
{
	public enum Trigger
    {
        OnClick,
        OnHover,
        OnPress,
        OnHoverTrue, // OnHover with a true condition
        OnHoverFalse, // OnHover with a false condition
        OnPressTrue, // OnPress with a true condition
        OnPressFalse, // OnPress with a false condition
        OnActivate,
        OnActivateTrue,
        OnActivateFalse,
        OnDoubleClick,
        OnSelect,
        OnSelectTrue,
        OnSelectFalse
    }
	
	public enum EnableCondition
    {
        DoNothing,
        EnableThenPlay
    }
	
	public enum DisableCondition
    {
        /// <summary>
        /// The signs match Direction: -1 reverse, 1 forward, 0 none.
        /// </summary>
        DisableAfterReverse = -1,
        DoNotDisable = 0,
        DisableAfterForward = 1,
    }

	public enum Direction
    {
        /// <summary>
        /// The sign gives the play direction, and 0 means toggle.
        /// </summary>
        Reverse = -1,
        Toggle = 0,
        Forward = 1,
    }
}
