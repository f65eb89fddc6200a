/*
 * Exercises the service paths: rewarded video with and without Unity Ads ready, Facebook login for
 * each login answer, the web request class against a local HTTP listener, and the profile scene's
 * save and conflict display. The web test runs the listener on a background task, and Request
 * pumps frames until its callback fires.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Facebook.Unity;
using GFramework;
using RalraLia.Ads;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class ServiceTests : GameTest
{
	[Fact]
	public void RewardedVideoReachesCallbackFromFirstReadyProvider()
	{
		Boot();
		// The finally block restores HasVideos so later tests see ads ready.
		try
		{
			// Unity Ads first, then AdColony alone.
			foreach (bool unityReady in new bool[] { true, false })
			{
				Advertisement.HasVideos = unityReady;
				bool? watched = null;
				Assert.True(AdsManager.instance.IsReadyVideo());
				AdsManager.instance.PlayeVideo(delegate (bool finished) { watched = finished; });
				mHost.Wait(0.1f);
				// A null result fails here, so a callback that never ran fails just like one that
				// reported false.
				Assert.True(watched);
			}
		}
		finally
		{
			Advertisement.HasVideos = true;
		}
	}

	[Fact]
	public void FacebookSignInOnlyOnGrant()
	{
		Boot();
		SocialBase facebook = Private<System.Collections.Generic.List<SocialBase>>(SocialMgr.instance, "mSocialList")[0];
		try
		{
			foreach (LoginAnswer answer in new LoginAnswer[] { LoginAnswer.Error, LoginAnswer.Cancel, LoginAnswer.Grant })
			{
				// Logging out first stops a grant from an earlier iteration from carrying over.
				FB.LogOut();
				FB.Answer = answer;
				SocialMgr.instance.Init();
				Assert.Equal(answer == LoginAnswer.Grant, FB.IsLoggedIn);
				Assert.Equal(answer == LoginAnswer.Grant, Private<bool>(facebook, "mLogined"));
			}
		}
		finally
		{
			FB.Answer = LoginAnswer.Grant;
			FB.LogOut();
		}
	}

	[Fact]
	public void WebRequestHandsBodyOrErrorToCallback()
	{
		// Port 0 lets the system pick a free port, and the probe is stopped so the HttpListener
		// can bind that port.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		string url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
		probe.Stop();
		using (HttpListener server = new HttpListener())
		{
			server.Prefixes.Add(url);
			server.Start();
			// GetContext blocks, so requests are served on a background task.
			Task.Run(() => Serve(server));
			Host.Reset();
			MonoBehaviour runner = new GameObject("Runner").AddComponent<MonoBehaviour>();
			Assert.Equal("GET ", Request(runner, url, false));
			Assert.Equal("POST application/x-www-form-urlencoded name=Ann", Request(runner, url, false, "name", "Ann"));
			Assert.Equal("POST application/json {\"name\":\"Ann\"}", Request(runner, url, true, "name", "Ann"));
			Assert.StartsWith("404", Request(runner, url + "missing", false));
		}
	}

	static void Serve(HttpListener server)
	{
		while (server.IsListening)
		{
			HttpListenerContext context;
			try
			{
				context = server.GetContext();
			}
			catch (HttpListenerException)
			{
				// When the listener stops, the blocked call throws and the loop ends.
				return;
			}
			HttpListenerRequest request = context.Request;
			string body = new StreamReader(request.InputStream).ReadToEnd();
			// Echoes the method, then the content type and body only if a body was sent; a bare
			// GET gives "GET " with a trailing space.
			byte[] answer = System.Text.Encoding.UTF8.GetBytes(request.HttpMethod + " " + (request.HasEntityBody ? request.ContentType + " " + body : ""));
			// Only the root path answers 200, so the "missing" path yields a 404.
			context.Response.StatusCode = request.Url.AbsolutePath == "/" ? 200 : 404;
			context.Response.OutputStream.Write(answer, 0, answer.Length);
			context.Response.Close();
		}
	}

	string Request(MonoBehaviour runner, string url, bool json, params string[] param)
	{
		WebRequest request = new WebRequest();
		request.SetUrl(url);
		// Params come in name/value pairs, such as "name", "Ann".
		for (int i = 0; i < param.Length; i += 2)
		{
			request.AddParam(param[i], param[i + 1]);
		}
		string result = null;
		request.SetCallback(delegate (string text) { result = text; });
		runner.StartCoroutine(json ? request.StartJsonRequest() : request.StartRequest());
		// Polls up to 500 times at 10 ms (about five seconds) and pumps a frame each time so the
		// coroutine advances; on timeout the result stays null.
		for (int i = 0; result == null && i < 500; i++)
		{
			Thread.Sleep(10);
			mHost.Frame();
		}
		return result;
	}

	[Fact]
	public void ProfileSceneShowsSavesAndReportsConflict()
	{
		Boot();
		ProfileMgr.instance.SetMoney(120);
		ProfileMgr.instance.SaveProfile();
		mHost.Boot(true);
		Assert.Contains("LocalMoney: 120", mHost.Show());
		Assert.Equal("", Find<UnityEngine.UI.InputField>("CloudMoney").text);
		// After 500 is typed into LocalMoney, the saved local profile holds 500 and the scene
		// shows the earlier 120 under CloudMoney.
		Run("type LocalMoney 500");
		Assert.Equal(500u, ProfileMgr.instance.LoadProfile(ProfileMgr.kLocalProfileName, true).mMoney);
		Assert.Contains("CloudMoney: 120", mHost.Show());
	}
}
