/*
 * One upward flick in a three-weapon level scores 100 and switches off the first weapon icon.
 */
using UnityEngine;
using Xunit;

public class LevelTests : Scene
{
	[Fact]
	public void UpwardSwipeThrowsAndScores()
	{
		Level level = Level.Build(3, 300);
		Frames(2);
		Throw();
		Level.Run(2);
		Assert.Equal("Score:100/300", level.scoreLabel.text);
		Assert.False(level.weaponIcons[0].enabled);
	}
}
