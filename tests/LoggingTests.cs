/*
 * Tests that LogCallbackManager sends each Unity log to all added listeners until each is removed,
 * and that TPLogger's debug output reaches the console only while verbose is on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class LoggingTests : EngineTest
{
	[Fact]
	public void EveryListenerGetsEachLogUntilTheLastIsRemoved()
	{
		List<string> first = new List<string>();
		List<string> second = new List<string>();
		// The stack flag records whether a non-empty stack trace came with each log.
		Application.LogCallback one = (text, stack, type) => first.Add(text + "|" + type + "|" + (stack.Length > 0));
		Application.LogCallback two = (text, stack, type) => second.Add(text + "|" + type);
		LogCallbackManager.Add(one);
		LogCallbackManager.Add(two);
		Debug.Log("hello");
		Debug.LogError("bad");
		// After one is removed, only the other keeps receiving logs.
		LogCallbackManager.Remove(one);
		Debug.Log("only two");
		LogCallbackManager.Remove(two);
		// With no listeners left, this message reaches neither list.
		Debug.Log("nobody");
		Assert.Equal(new[] { "hello|Log|True", "bad|Error|True" }, first);
		Assert.Equal(new[] { "hello|Log", "bad|Error", "only two|Log" }, second);
	}

	[Fact]
	public void DebugLoggerWritesOnlyWhenVerbose()
	{
		// The engine loads every plug-in assembly at start; TPLogger finds the logger plug-in among them.
		System.Reflection.Assembly.Load("TPUnityDebug");
		// The console is redirected to capture TPLogger.d's output and is restored in finally for
		// later tests.
		TextWriter original = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			// This message is written before verbose is turned on, so it must not appear.
			TPLogger.d("quiet");
			TPLogger.SetVerbose(true);
			TPLogger.d("shot {0} of {1}", 2, 3);
			TPLogger.d("done");
			TPLogger.SetVerbose(false);
			TPLogger.d("quiet again");
		}
		finally
		{
			Console.SetOut(original);
		}
		// Each message appears in order on its own line, with format arguments applied.
		Assert.Equal("shot 2 of 3\ndone\n", output.ToString());
	}
}
