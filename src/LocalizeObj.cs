using UnityEngine;
public class LocalizeObj : MonoBehaviour {
	public GameObject EN_Obj;
	public GameObject JP_Obj;
	/// <summary>
	/// Runs on every enable, so the saved "LANGUAGE" preference is applied again each time.
	/// </summary>
	void OnEnable(){
		ChangeObj(PlayerPrefs.GetString("LANGUAGE"));
	}
	public void ChangeObj(string _CODE){
		switch(_CODE){
			// Any code except "JP", including an unset preference, shows the English object.
			default:
				EN_Obj.SetActive(true);
				JP_Obj.SetActive(false);
				break;
			case "JP":
				EN_Obj.SetActive(false);
				JP_Obj.SetActive(true);
				break;
		}
	}
}
