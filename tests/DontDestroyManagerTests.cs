/*
 * Checks the persistent manager: offline it turns saved tables into dictionaries, online it
 * downloads both tables from a local HTTP server and saves them, and a second copy destroys itself
 * on Awake.
 */
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class DontDestroyManagerTests : SceneTest
{
	private DontDestroyManager NewManager()
	{
		return NewObject("Manager").AddComponent<DontDestroyManager>();
	}

	[Fact]
	public void StartOfflineConvertsSavedTables()
	{
		Application.internetReachability = NetworkReachability.NotReachable;
		// Tables are saved as key:value pairs split by '|', so "a:3|b:5" becomes {a: 3, b: 5}.
		PlayerPrefs.SetString(DontDestroyManager.AD_INTERS, "a:3|b:5");
		PlayerPrefs.SetString(DontDestroyManager.AD_VIDEO, "a:3|b:5");
		DontDestroyManager manager = NewManager();
		manager.gameObject.SendMessage("Start");
		Dictionary<string, int> expected = new Dictionary<string, int> { { "a", 3 }, { "b", 5 } };
		Assert.Equal(expected, manager.adIntersDic);
		Assert.Equal(expected, manager.adVideoDic);

		// A later Start with changed saved text is expected to leave the tables from the first
		// Start as they are.
		PlayerPrefs.SetString(DontDestroyManager.AD_INTERS, "c:1");
		manager.gameObject.SendMessage("Start");
		Assert.Equal(expected, manager.adIntersDic);
	}

	[Fact]
	public void StartOnlineDownloadsTables()
	{
		Dictionary<string, string> files = new Dictionary<string, string>();
		// Port 0 asks the system for a free port; the probe is stopped at once so the HTTP server
		// can listen on it.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		DontDestroyManager.MivanixServerPath = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
		probe.Stop();
		using HttpListener server = new HttpListener();
		server.Prefixes.Add(DontDestroyManager.MivanixServerPath);
		server.Start();
		// Serves each path from files and answers 404 with an empty body for any other path, for
		// as long as the test runs.
		Task.Run(() =>
		{
			while (true)
			{
				HttpListenerContext c = server.GetContext();
				c.Response.StatusCode = files.TryGetValue(c.Request.Url.AbsolutePath, out string text) ? 200 : 404;
				c.Response.OutputStream.Write(Encoding.UTF8.GetBytes(text ?? ""));
				c.Response.Close();
			}
		});
		DontDestroyManager manager = NewManager();

		files["/admin/inters"] = "a:1|b:2";
		files["/admin/video"] = "v:1|w:2";
		manager.gameObject.SendMessage("Start");
		Assert.Equal("a:1|b:2", PlayerPrefs.GetString(DontDestroyManager.AD_INTERS));
		Assert.Equal(2, manager.adIntersDic["b"]);
		Assert.Equal(2, manager.adVideoDic["w"]);

		files["/admin/inters"] = "a:7|c:8";
		files["/admin/video"] = "v:9|x:4";
		manager.gameObject.SendMessage("Start");
		Assert.Equal("a:7|c:8", PlayerPrefs.GetString(DontDestroyManager.AD_INTERS));
		// The new download replaces the keys instead of merging them: b and w from the first
		// download are gone.
		Assert.Equal(new[] { "a", "c" }, manager.adIntersDic.Keys);
		Assert.Equal(new[] { "v", "x" }, manager.adVideoDic.Keys);

		// With every request failing, the last saved text and tables are expected to stay.
		files.Clear();
		manager.gameObject.SendMessage("Start");
		Assert.Equal("a:7|c:8", PlayerPrefs.GetString(DontDestroyManager.AD_INTERS));
		Assert.Equal(8, manager.adIntersDic["c"]);
	}

	[Fact]
	public void SecondCopyDestroysItself()
	{
		// The private created flag is static and outlives earlier tests, so it is cleared before
		// the first manager wakes.
		typeof(DontDestroyManager).GetField("created", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		DontDestroyManager first = NewManager();
		first.gameObject.SendMessage("Awake");
		DontDestroyManager second = NewManager();
		second.gameObject.SendMessage("Awake");

		Assert.True(second.gameObject == null);
		Assert.Same(first, Object.FindObjectOfType<DontDestroyManager>());
	}
}
