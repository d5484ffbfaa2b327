/*
 * Checks that LocalizeObj shows the JP object only when the language is JP, and the EN object
 * otherwise.
 */
using UnityEngine;
using Xunit;

public class LocalizeObjTests : SceneTest
{
	[Fact]
	public void ShowsJapaneseOnlyForJP()
	{
		LocalizeObj localize = NewObject("Localize").AddComponent<LocalizeObj>();
		localize.EN_Obj = NewObject("EN");
		localize.JP_Obj = NewObject("JP");

		// The preferences were cleared, so with no LANGUAGE set English is shown.
		localize.gameObject.SendMessage("OnEnable");
		Assert.True(localize.EN_Obj.activeSelf && !localize.JP_Obj.activeSelf);

		PlayerPrefs.SetString("LANGUAGE", "JP");
		localize.gameObject.SendMessage("OnEnable");
		Assert.True(localize.JP_Obj.activeSelf && !localize.EN_Obj.activeSelf);

		// Any code other than JP falls back to English.
		localize.ChangeObj("FR");
		Assert.True(localize.EN_Obj.activeSelf && !localize.JP_Obj.activeSelf);
	}
}
