/*
 * Calls the file loader, the web poster and the two sound players in a fresh scene and checks what
 * reaches their callbacks and audio sources. Loading and posting finish outside a single frame, so
 * RunUntil steps frames until the expected callbacks have arrived. The post test runs a local HTTP
 * listener on a background task that answers two requests, giving one success and one failure.
 */
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

/// <summary>
/// The loading, posting and sound services, from a caller, in the example's scene.
/// </summary>
public class ServiceTests
{
	/// <summary>
	/// Sleeps 5 ms a frame so work outside the frame loop can progress, and stops after 500 frames
	/// so a missing callback fails the asserts that follow instead of hanging.
	/// </summary>
	static void RunUntil(System.Func<bool> done)
	{
		for (int frame = 0; frame < 500 && !done(); ++frame)
		{
			Engine.RunFrame(GameScene.FrameTime);
			Thread.Sleep(5);
		}
	}

	[Fact]
	public void CachedFilesLoadInQueueOrderAndAMissingOneIsRefused()
	{
		new GameScene();
		BackgroundLoadManagerScript loader = BackgroundLoadManagerScript.instance;
		File.WriteAllText(Path.Combine(Application.temporaryCachePath, "first.txt"), "one");
		File.WriteAllText(Path.Combine(Application.temporaryCachePath, "second.txt"), "two");
		List<string> loaded = new List<string>();
		// Existing files are accepted and queued; a missing one is refused at once without a
		// callback.
		Assert.True(loader.LoadFile("first.txt", (file, success) => loaded.Add(file + success)));
		Assert.True(loader.LoadFile("second.txt", (file, success) => loaded.Add(file + success)));
		Assert.False(loader.LoadFile("missing.txt", null));
		RunUntil(() => loaded.Count == 2);
		Assert.Equal(new[] { "first.txtTrue", "second.txtTrue" }, loaded);
		// The second callback runs only after the first, so the list keeps the queue's order.
		Assert.Equal("one", loader.GetFileData("first.txt", out System.DateTime modified).text);

		loader.LoadFile("first.txt", (file, success) => loaded.Add("again " + file));
		// A file already loaded calls back during the call itself, with no frame needed.
		Assert.Equal("again first.txt", loaded[2]);
		loader.UnloadFile("first.txt");
		Assert.Null(loader.GetFileData("first.txt", out modified));
		Assert.False(loader.PendingLoad("first.txt"));
	}

	[Fact]
	public void PostSendsTheFormOneAtATimeAndReportsSuccess()
	{
		// Binding to port 0 lets the OS pick a free port, which is released for the HttpListener
		// to use.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		string url = "http://localhost:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
		probe.Stop();
		using HttpListener server = new HttpListener();
		server.Prefixes.Add(url);
		server.Start();
		List<string> bodies = new List<string>();
		Task serving = Task.Run(() =>
		{
			for (int i = 0; i < 2; ++i)
			{
				HttpListenerContext context = server.GetContext();
				bodies.Add(new StreamReader(context.Request.InputStream).ReadToEnd());
				// The root path answers 200 and any other path 404, which the poster reports as
				// false.
				context.Response.StatusCode = context.Request.Url.AbsolutePath == "/" ? 200 : 404;
				context.Response.Close();
			}
		});

		new GameScene();
		WebBehaviourScript web = new GameObject("Web").AddComponent<WebBehaviourScript>();
		WWWForm form = new WWWForm();
		form.AddField("score", "42");
		List<string> results = new List<string>();
		Assert.True(web.Post(url, form, (context, success) => results.Add(context + " " + success), "first"));
		// A second post while one is still in flight is refused.
		Assert.False(web.Post(url, form));
		RunUntil(() => results.Count == 1);
		Assert.True(web.Post(url + "missing", form, (context, success) => results.Add(context + " " + success), "second"));
		RunUntil(() => results.Count == 2);
		Assert.Equal(new[] { "first True", "second False" }, results);
		// The form reaches the server URL-encoded.
		Assert.Equal("score=42", bodies[0]);
	}

	[Fact]
	public void SoundsPlayOnlyWhileSoundIsOnAndSourcesFollowTheSetting()
	{
		GameScene scene = new GameScene();
		GameScene.Run(GameScene.FrameTime);
		List<AudioClip> played = scene.sfx.GetComponent<AudioSource>().playedOneShots;
		AnimatorAudioController animationSounds = new GameObject("Animation").AddComponent<AnimatorAudioController>();
		AudioClip step = new AudioClip();
		scene.sfx.PlaySound(ESound.Click);
		animationSounds.PlaySound(step);
		// A null clip plays nothing, so only the click and the step are recorded.
		animationSounds.PlaySound(null);
		Assert.Equal(new[] { scene.sfx.sounds[(int)ESound.Click], step }, played);
		Assert.True(scene.surfer.surfSound.enabled);

		scene.sfx.sfxEnabled = false;
		scene.sfx.PlaySound(ESound.Click);
		animationSounds.PlaySound(step);
		// With sound off, neither player adds a clip.
		Assert.Equal(2, played.Count);
		GameScene.Run(GameScene.FrameTime);
		// The surfer's looping sound source follows the setting on the next frame.
		Assert.False(scene.surfer.surfSound.enabled);
	}
}
