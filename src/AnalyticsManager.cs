using UnityEngine;
  
//! GoogleAnalytics에 필요한 값을 처리한다.
public class AnalyticsManager : SingletonMonoBehaviour<AnalyticsManager>
{
	public CGoogleAnalytics ga;

	void Start()
	{
		ga.analytics.TrackSession( true );
	}

    /*! GoogleAnalytics에 값을 줘서 분석에 쓰이는 함수.
     * Debug모드일 때는 구분을 해서 분석하게 하여 깔끔한 분석이 되기 때문에 디버그 모드를 구분한다.
     */
    public void SendAnalytics(string _category, string _action, string _label, int _value)
    {
	    // 디버그모드시 구분을 추가해서 로그를 보낸다.
	    if (SingletonMonoBehaviour<DebugManager>.Instance.isDebug)
	    {
		    // Debug-mode events go under a separate category, so "Stage" becomes "Stage_Debug" and
		    // stays apart from player data.
		    _category += "_Debug";
	    }

		ga.analytics.TrackEvent(_category, _label, _action, _value );
	}
}
