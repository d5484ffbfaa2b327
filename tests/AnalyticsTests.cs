/*
 * Checks the analytics path: a session start on Start, the debug suffix on event categories, and a
 * client made by calling Connect by hand.
 */
using UnityEngine;
using Xunit;

public class AnalyticsTests : SceneTest
{
	/// <summary>
	/// Builds what the manager needs: a DebugManager for the debug check and a CGoogleAnalytics
	/// wired in as ga.
	/// </summary>
	private AnalyticsManager NewManager()
	{
		GameObject go = NewObject("Manager");
		go.AddComponent<DebugManager>();
		CGoogleAnalytics ga = go.AddComponent<CGoogleAnalytics>();
		ga.profileId_Android = "UA-1";
		ga.appname = "Game";
		AnalyticsManager manager = go.AddComponent<AnalyticsManager>();
		manager.ga = ga;
		return manager;
	}

	[Fact]
	public void StartTracksSessionStart()
	{
		NewManager().gameObject.SendMessage("Start");
		Assert.Contains("tid=UA-1 an=Game av=0.0.1 session=start", m_log.ToString());
	}

	[Fact]
	public void SendAnalyticsMarksDebugCategory()
	{
		AnalyticsManager manager = NewManager();
		// Instance finds the DebugManager that NewManager added, since it is the only one in the
		// scene.
		SingletonMonoBehaviour<DebugManager>.Instance.isDebug = true;
		manager.SendAnalytics("Stage", "Clear", "Stage1", 3);
		Assert.Contains("category=Stage_Debug action=Clear label=Stage1 value=3", m_log.ToString());

		SingletonMonoBehaviour<DebugManager>.Instance.isDebug = false;
		manager.SendAnalytics("Stage", "Clear", "Stage1", 3);
		// Without the flag the category goes out as given, with no _Debug suffix.
		Assert.Contains("category=Stage action=", m_log.ToString());
	}

	[Fact]
	public void ConnectWithoutAutoConnect()
	{
		CGoogleAnalytics ga = NewObject("GA").AddComponent<CGoogleAnalytics>();
		ga.autoConnect = false;
		Assert.Null(ga.analytics);

		ga.Connect();
		GoogleAnalyticsForApps first = ga.analytics;
		// A second Connect must keep the first client rather than create a new one.
		ga.Connect();
		Assert.NotNull(first);
		Assert.Same(first, ga.analytics);
	}
}
