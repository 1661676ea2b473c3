using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static, so tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene and reads its own log.
/// </summary>
public abstract class EngineTest : IDisposable
{
	readonly TextWriter console = Console.Out;
	readonly StringWriter output = new StringWriter ();

	protected EngineTest ()
	{
		PlayerLoop.Reset ();
		Console.SetOut (output);
	}

	public void Dispose ()
	{
		Console.SetOut (console);
	}

	protected string log { get { return output.ToString (); } }

	// An object with a collider, to be sent to a trigger or collision message.
	protected static Collider Body (string tag)
	{
		return new GameObject (tag) { tag = tag }.AddComponent<BoxCollider> ();
	}

	// Runs frames of 1/60 s for the span and gives each new value of state in turn, and its time.
	protected static List<string> Watch (Func<string> state, float seconds, List<float> times = null)
	{
		List<string> seen = new List<string> { state () };
		for (int frame = (int)Math.Round (seconds * 60); frame > 0; frame--) {
			PlayerLoop.Frame (1 / 60f);
			if (state () != seen [seen.Count - 1]) {
				seen.Add (state ());
				times?.Add (Time.time);
			}
		}
		return seen;
	}
}
