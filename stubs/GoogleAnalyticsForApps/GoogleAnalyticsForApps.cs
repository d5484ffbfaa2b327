//! Stand-in for the Google Analytics plug-in, written from its callers: it sends nothing and writes
//! each hit to Debug.Log, so a run shows what would be sent.
using UnityEngine;

public class GoogleAnalyticsForApps
{
	private readonly string m_hit;

	public GoogleAnalyticsForApps(string _profileId, string _appname, string _version, MonoBehaviour _owner)
	{
		m_hit = "GA hit tid=" + _profileId + " an=" + _appname + " av=" + _version;
	}

	public void TrackSession(bool _start)
	{
		Debug.Log(m_hit + " session=" + (_start ? "start" : "end"));
	}

	public void TrackEvent(string _category, string _label, string _action, int _value)
	{
		Debug.Log(m_hit + " event category=" + _category + " action=" + _action + " label=" + _label + " value=" + _value);
	}
}
