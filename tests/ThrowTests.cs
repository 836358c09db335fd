using UnityEngine;
using Xunit;

public class ThrowTests : SceneTest
{
	[Fact]
	public void TouchDragReleaseThrowsTheBallAndAGoalScores()
	{
		Run("match versus", "touch 640 100", "release 640 576");
		var ball = Game.lastBall;
		Assert.NotNull(ball);
		Assert.False(ball.rigidbody.isKinematic);
		Assert.True(ball.rigidbody.velocity.magnitude > 0);
		Run("contact GoalTop", "contact GoalBottom");
		Assert.Equal(2, Game.CurrentScore);
	}
}
