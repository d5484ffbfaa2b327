#region using
using UnityEngine;

#endregion

public class CGoogleAnalytics : MonoBehaviour
{
	private GoogleAnalyticsForApps m_ga = null;

	public string appname;
	public string appversion = "0.0.1";
	public string profileId_iOS;
	public string profileId_Android;
	public bool autoConnect = true;
	
	public GoogleAnalyticsForApps analytics
	{
		get
		{
			// With autoConnect off and no earlier Connect call, this returns null.
			if ( m_ga == null &&
			    autoConnect )
			{
				this.Connect();
			}
			
			return m_ga;
		}
	}
	
	public void Connect()
	{
		// Repeat calls keep the first instance.
		if ( m_ga == null )
		{
#if UNITY_IOS
			m_ga = new GoogleAnalyticsForApps( profileId_iOS, appname, appversion, this );
#else
			m_ga = new GoogleAnalyticsForApps( profileId_Android, appname, appversion, this );
#endif
		}
	}

}
