/*
 * Checks the aiming maths of TrajectoryHelper: the launch angle, the flight time, unreachable
 * targets and spread by accuracy. The assembly attribute below turns off parallel test runs for
 * every test class, because the scene tests share static engine state.
 */
using firearrows;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class TrajectoryTests
{
	[Fact]
	public void AimsAtReachableTargetsAndSpreadsByAccuracy()
	{
		Vector3 you = Vector3.zero, target = new Vector3(5, 0, 0);
		float angle = TrajectoryHelper.calcFireAngle(10, you, target);
		// At speed 10 and range 5, 0.256 rad is the lower angle of a drag-free arc with g near
		// 9.81. At range 50, 9.81·50/100 > 1, so no angle exists.
		Assert.Equal(0.256f, angle, 0.002f);
		float flight = TrajectoryHelper.CalcFLightTime(10, you, target, angle);
		Assert.Equal(5f, 10 * System.MathF.Cos(angle) * flight, 0.01f);
		Assert.Equal(TrajectoryHelper.TOO_FAR, TrajectoryHelper.calcFireAngle(10, you, new Vector3(50, 0, 0)));

		// Accuracy 100 returns the target unchanged. At 75 the aim stays within one unit on each
		// axis.
		Assert.Equal(target, TrajectoryHelper.RandomizeAim(target, 100));
		for (int i = 0; i < 50; i++)
		{
			Vector3 aim = TrajectoryHelper.RandomizeAim(target, 75);
			Assert.InRange(aim.x, 4f, 6f);
			Assert.InRange(aim.y, -1f, 1f);
			Assert.InRange(aim.z, -1f, 1f);
		}
	}
}
