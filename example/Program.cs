//! The start: the engine's part of loading the first scene. Arguments: [server path] [LANGUAGE chosen earlier]
using System.Collections.Generic;
using UnityEngine;

// Builds a first scene by hand, sends it the engine's start-up messages and logs the results: an
// analytics hit, both ad tables, which language object is shown, and whether a second persistent
// manager removes itself.
if (args.Length > 0) DontDestroyManager.MivanixServerPath = args[0];
// Stored before the messages below are sent, because OnEnable picks the language object from this
// preference.
if (args.Length > 1) PlayerPrefs.SetString("LANGUAGE", args[1]);

GameObject manager = new GameObject("Manager");
manager.AddComponent<DebugManager>().isDebug = true;
CGoogleAnalytics ga = manager.AddComponent<CGoogleAnalytics>();
ga.appname = "ExampleGame";
ga.profileId_Android = "UA-00000000-1";
manager.AddComponent<AnalyticsManager>().ga = ga;
DontDestroyManager dontDestroy = manager.AddComponent<DontDestroyManager>();

GameObject localize = new GameObject("Localize");
LocalizeObj localizeObj = localize.AddComponent<LocalizeObj>();
localizeObj.EN_Obj = new GameObject("EN_Obj");
localizeObj.JP_Obj = new GameObject("JP_Obj");

// Each message reaches both objects before the next is sent, so both Awake calls run before any
// OnEnable or Start.
foreach (string message in new[] { "Awake", "OnEnable", "Start" })
{
	manager.SendMessage(message);
	localize.SendMessage(message);
}

SingletonMonoBehaviour<AnalyticsManager>.Instance.SendAnalytics("Stage", "Clear", "Stage1", 1);
Debug.Log("adIntersDic: " + Table(dontDestroy.adIntersDic));
Debug.Log("adVideoDic: " + Table(dontDestroy.adVideoDic));
Debug.Log("EN_Obj active: " + localizeObj.EN_Obj.activeSelf + ", JP_Obj active: " + localizeObj.JP_Obj.activeSelf);

GameObject nextScene = new GameObject("Manager (next scene)");
nextScene.AddComponent<DontDestroyManager>();
nextScene.SendMessage("Awake");
// A destroyed object compares equal to null under the engine's equality, so true means the copy
// removed itself.
Debug.Log("copy removed: " + (nextScene == null) + ", first kept: " + (Object.FindObjectOfType<DontDestroyManager>() == dontDestroy));

static string Table(Dictionary<string, int> _dic) { return _dic == null ? "(none)" : string.Join(" ", _dic); }
