namespace AnimationOrTween
{
	/// <summary>
	/// What happens if the tween group is disabled by the time the OnClick event occurs?
	/// </summary>
	public enum EnableCondition
	{
		DoNothing = 0, // Do nothing if the tween group is disabled
		EnableThenPlay, // Enable the tween group before playing it
	}
	
	/// <summary>
	/// What happens after the tween group finishes playing?
	/// </summary>
	
	public enum DisableCondition
	{
		DoNotDisable = 0, // Do not do anything
		DisableAfterReverse  = -1, // Disable the tween group if it was playing in a reverse direction
		DisableAfterForward  = 1, // Disable the tween group if it was playing in a forward direction
	}
	
	/// <summary>
	/// Direction that the tween group should take when toggled. Doesn't apply to Trigger.OnClick.
	/// </summary>
	public enum Direction
	{
		Reverse = -1, // Play in reverse
		Toggle = 0, // Toggle between forward and reverse play modes each time
		Forward = 1, // Play the tween group forward
	}
	
	/// <summary>
	/// List of all available trigger methods.
	/// </summary>
	public enum Trigger
	{
		OnClick = 0,
		OnHover = 1,
		OnPress = 2,
		OnHoverTrue = 3,
		OnHoverFalse = 4,
		OnPressTrue = 5,
		OnPressFalse = 6,
		OnActivate = 7,
		OnActivateTrue = 8,
		OnActivateFalse = 9,
		OnDoubleClick = 10,
		OnSelect = 11,
		OnSelectTrue = 12,
		OnSelectFalse = 13,
	}
}
