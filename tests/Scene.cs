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

	protected static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
		{
			EngineLoop.Frame(Level.FrameTime);
		}
	}
}
