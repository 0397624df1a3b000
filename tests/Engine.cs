using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts each test on an empty engine.</summary>
public abstract class EngineTest
{
	protected EngineTest()
	{
		EngineLoop.Reset();
	}
}
