using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts on an empty scene.
public abstract class Scene
{
	protected Scene()
	{
		EngineLoop.Clear();
	}

	// 300 px up in 0.2 s: flick speed 1500 / 200 = 7.5 of 0.8..15, a ratio of 0.4718.
	protected static void Throw()
	{
		Level.Swipe(new Vector3(240, 100, 0), new Vector3(240, 400, 0));
	}

	protected static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
		{
			EngineLoop.Frame(Level.FrameTime);
		}
	}
}
