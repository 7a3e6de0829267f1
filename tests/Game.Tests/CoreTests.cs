/*
 * Calls core classes directly instead of playing a screen. Each timing test first calls
 * Runtime.Reset and then advances frame by frame with Runtime.Step, so its counts are measured in
 * steps.
 */
using System.Collections;
using UnityEngine;
using Xunit;

// The rules under the whole game: the event dispatcher, the timers and jobs that the run polls, the road's
// geometry.
public class CoreTests
{
	[Fact]
	public void DispatcherDeliversTheEventUntilTheListenerIsRemoved()
	{
		TELDELIX.NetworkEvent events = TELDELIX.NetworkEvent.Instance;
		object got = null;
		int plain = 0;
		// A data listener reads the payload from e.data. A listener with no argument is still
		// called for the same event, as the plain counter shows.
		DataEventHandlerFunction listener = e => got = e.data;
		EventHandlerFunction count = () => plain++;
		events.addEventListener("CoreTests", listener);
		events.addEventListener("CoreTests", count);
		events.ResponseEvent("CoreTests", 42);
		Assert.Equal(42, got);
		Assert.Equal(1, plain);
		events.removeEventListener("CoreTests", listener);
		got = null;
		events.ResponseEvent("CoreTests", 43);
		Assert.Null(got);
		Assert.Equal(2, plain);
		// Removing the second listener as well leaves the shared Instance with no listeners from
		// this test.
		events.removeEventListener("CoreTests", count);
	}

	[Fact]
	public void ConstTimerFiresOncePerPeriod()
	{
		Runtime.Reset();
		RMConstTimer timer = new RMConstTimer(0.5f);
		int fired = 0;
		for (int i = 0; i < 90; i++)
		{
			Runtime.Step();
			if (timer.checkFireTime())
				fired++;
		}
		// Six fires in 90 steps is one fire every 15 steps, and this assertion ties that rate to
		// the 0.5 period.
		Assert.Equal(6, fired);
	}

	static IEnumerator Count(int[] counter)
	{
		while (true)
		{
			counter[0]++;
			yield return null;
		}
	}

	[Fact]
	public void KilledJobStopsItsRoutine()
	{
		Runtime.Reset();
		int[] counter = new int[1];
		Job job = new Job(Count(counter), true);
		for (int i = 0; i < 3; i++)
			Runtime.Step();
		// The count is 4 after 3 steps: one pass of the routine ran when the job was built, then
		// one pass ran per step.
		Assert.Equal(4, counter[0]);
		job.kill();
		for (int i = 0; i < 3; i++)
			Runtime.Step();
		Assert.Equal(4, counter[0]);
	}

	[Fact]
	public void RoadUnitMoveWalksAlongItsLineAndPastItsEnd()
	{
		Runtime.Reset();
		RoadUnit unit = new GameObject("unit").AddComponent<RoadUnit>();
		unit.transform.position = new Vector3(5f, 0f, 0f);
		unit.points = new[] { Vector3.zero, new Vector3(0f, 0f, 10f) };
		float tm = 0f;
		int dir = 1;
		// The line's points are offset by the unit's own position (x = 5). Moving 4 along the
		// 10-long line gives z = 4 and tm = 4 / 10 = 0.4.
		Assert.Equal(new Vector3(5f, 0f, 4f), unit.Move(ref tm, ref dir, 4f));
		Assert.Equal(0.4f, tm, 3);
		// Moving 10 more from tm 0.4 overshoots the end to z = 14. The returned point is not
		// clamped, but tm stops at 1 and dir flips to -1.
		Assert.Equal(new Vector3(5f, 0f, 14f), unit.Move(ref tm, ref dir, 10f));
		Assert.Equal(1f, tm);
		Assert.Equal(-1, dir);
		// Only the projection onto the line counts: z = 5 out of 10 gives 0.5, whatever x and y
		// are.
		Assert.Equal(0.5f, unit.GetNearestPoint(new Vector3(7f, 3f, 5f)), 3);
	}
}
