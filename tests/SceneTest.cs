using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in keeps the scene, preferences and singletons in statics.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

//! Clean preferences, a reachable network, and the test's objects out of the scene at the end.
public abstract class SceneTest : IDisposable
{
	private readonly List<GameObject> m_objects = new List<GameObject>();
	protected readonly StringWriter m_log = new StringWriter();

	protected SceneTest()
	{
		PlayerPrefs.DeleteAll();
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Console.SetOut(m_log);
	}

	protected GameObject NewObject(string _name)
	{
		GameObject go = new GameObject(_name);
		m_objects.Add(go);
		return go;
	}

	public void Dispose()
	{
		m_objects.ForEach(UnityEngine.Object.Destroy);
	}
}
