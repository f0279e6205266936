/*
 * Exercises the ad system in simulated time: each test starts a run with Play.Start, alters the
 * test server's files through Play.ServeFrom or stops it with Play.ServerDown, and advances time
 * with Host.Run or Host.Step. The checks cover which texture the ad board and the banner end up
 * showing, what the run logged, and what was cached in the Documents folder. Two further tests
 * cover the JSON parser's number types and the user data file helpers.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class AdTests
{
	/// <summary>
	/// Gives null when the board has no texture, so a test can tell a missing ad from a named one.
	/// </summary>
	static string Board() { Texture t = GameObject.Find("AdBoard").renderer.material.mainTexture; return t ? t.name : null; }

	/// <summary>The manager's wait is over and the board asks for an ad now.</summary>
	static string AskForBoardAd()
	{
		// Clearing the texture first means any name returned can only come from this request;
		// setting alreadyWaited lets it be served within the 0.2 s run.
		GameObject.Find("AdBoard").renderer.material.mainTexture = null;
		AdAnywhereManager manager = Play.Get<AdAnywhereManager>("AdAnywhereManager");
		manager.alreadyWaited = true;
		manager.RequestAd(GameObject.Find("AdBoard"), AA_AdFormat.Banner300x250);
		Host.Run(0.2f);
		return Board();
	}

	[Fact]
	public void FreeBuildShowsTheBannerOrTheAdByTheStoredOdds()
	{
		Play.Start(1, free: true);
		Host.Run(0.5f);
		Assert.True(Play.Said("AdWhirl: banner at 0, 272"));
		Assert.Equal(0, Play.Count("AdAnywhereManager"));
		Assert.Equal(50, PlayerPrefs.GetInt("AdAnywhereOdds"));
		// In the free build, stored odds of 50 give the AdWhirl banner and no manager; odds of 100
		// make the reloaded level use the manager instead, showing its built-in 320x50 backup.
		PlayerPrefs.SetInt("AdAnywhereOdds", 100);
		Host.Printed.Clear();
		Host.LoadLevel(1);
		Host.Run(0.5f);
		Assert.False(Play.Said("AdWhirl"));
		Assert.Equal("backup320x50", GameObject.Find("AdBanner").guiTexture.texture.name);

		// Without free: true no ad is shown at all and the stored odds read 0.
		Play.Start(1);
		Host.Run(0.5f);
		Assert.False(Play.Said("AdWhirl") || GameObject.Find("AdAnywhereManager"));
		Assert.Equal(0, PlayerPrefs.GetInt("AdAnywhereOdds"));
	}

	[Fact]
	public void BackupAdsThenServerAdsCachedOnDisk()
	{
		Play.Start(0);
		Host.Run(1);
		Assert.Equal("backup300x250", Board());
		Assert.Equal("backup320x50", GameObject.Find("AdBanner").guiTexture.texture.name);
		// The long run lets the manager fetch server ads, which replace both backups and are
		// cached on disk.
		Host.Run(100);
		Assert.Equal("ad7.png", Board());
		// The expected scale is twice the ad's height-to-width ratio: 2 × 250 / 300 ≈ 1.667.
		Assert.Equal(2 * 250f / 300, GameObject.Find("AdBoard").transform.localScale.y, 3);
		GUITexture banner = GameObject.Find("AdBanner").guiTexture;
		Assert.Equal(("ad8.png", new Rect(0, 0, 320, 50).ToString()), (banner.texture.name, banner.pixelInset.ToString()));
		Assert.True(File.Exists(Path.Combine(Play.Data, "Documents", "AA_Ad7.png")));
		GameObject.Find("AdBoard").SendMessage("Clicked");
		Assert.True(Play.Said("OpenURL: http://store.example/app/monster-truck"));

		// With newData: false the Documents folder is kept, so AA_Ad7.png cached above still
		// serves the board after the server's ad7.png is deleted.
		Play.Start(0, newData: false);
		Play.ServeFrom(folder => File.Delete(Path.Combine(folder, "ad7.png")));
		Host.Run(0.1f);
		Assert.Equal("AA_Ad7.png", AskForBoardAd());
		Assert.Equal(250, GameObject.Find("AdBoard").renderer.material.mainTexture.height);

		Play.Start(0);
		AdAnywhereManager manager = Play.Get<AdAnywhereManager>("AdAnywhereManager");
		manager.alreadyWaited = true;
		manager.RequestAd(GameObject.Find("AdBoard"), AA_AdFormat.Banner300x250);
		// Two frames into the request the board is destroyed while its ad is loading; the test
		// expects the cache then to report index 0 for ad 7.
		Host.Step(1f / 30);
		Host.Step(1f / 30);
		Object.Destroy(GameObject.Find("AdBoard"));
		Host.Run(0.2f);
		Assert.Equal(0, manager.GetComponent<AdAnywhereAdCache>().GetAdIndex(7));
	}

	[Fact]
	public void CachedAdIsSentWithoutTheServer()
	{
		Play.Start(0);
		Host.Run(0.1f);
		Assert.Equal("ad7.png", AskForBoardAd());
		Play.ServerDown();
		GameObject board = GameObject.Find("AdBoard");
		board.renderer.material.mainTexture = null;
		AdAnywhereManager manager = Play.Get<AdAnywhereManager>("AdAnywhereManager");
		// No frame is stepped before the check, so the cached texture must be applied before the
		// routine first yields, since StartCoroutine runs a routine up to its first yield at once.
		manager.StartCoroutine(manager.GetComponent<AdAnywhereAdCache>().RequestAd(manager, AA_AdFormat.Banner300x250, board, 7));
		Assert.Equal("ad7.png", Board());
	}

	[Fact]
	public void BackupAdWhenTheServerFailsOrHasNoAd()
	{
		Play.Start(0);
		Host.Run(0.1f);
		// Each failure below must leave the backup: server down, a serve file saying 0, no serve
		// file, and an ad description whose image lies on another host.
		Play.ServerDown();
		Assert.Equal("backup300x250", AskForBoardAd());
		Play.ServeFrom(folder => File.WriteAllText(Path.Combine(folder, "serve-1.txt"), "0"));
		Assert.Equal("backup300x250", AskForBoardAd());
		Play.ServeFrom(folder => File.Delete(Path.Combine(folder, "serve-1.txt")));
		Assert.Equal("backup300x250", AskForBoardAd());
		Play.ServeFrom(folder => File.WriteAllText(Path.Combine(folder, "ad-7.json"), "{\"imageURL\":\"http://www.soldetia.example/ad7.png\"}"));
		Assert.Equal("backup300x250", AskForBoardAd());
	}

	[Fact]
	public void ImageNineOrFewerPixelsWideIsNoAd()
	{
		Play.Start(0);
		Host.Run(0.1f);
		Play.ServeFrom(folder =>
		{
			// Bytes 16 to 19 of a PNG hold the IHDR width as a big-endian 32-bit number, so this
			// rewrites the width to 9.
			byte[] png = File.ReadAllBytes(Path.Combine(folder, "ad7.png"));
			png[16] = png[17] = png[18] = 0;
			png[19] = 9;
			File.WriteAllBytes(Path.Combine(folder, "ad7.png"), png);
		});
		Assert.Null(AskForBoardAd());
		// An image rejected this way is not cached either.
		Assert.False(File.Exists(Path.Combine(Play.Data, "Documents", "AA_Ad7.png")));
	}

	[Fact]
	public void JsonNumbersAreLongOrDouble()
	{
		Dictionary<string, object> json = (Dictionary<string, object>)AA_MiniJSON.Json.Deserialize("{\"a\":3,\"b\":2.5,\"c\":[true,null,\"x\",{}]}");
		Assert.IsType<long>(json["a"]);
		Assert.IsType<double>(json["b"]);
		Assert.Equal(new List<object> { true, null, "x", new Dictionary<string, object>() }, json["c"]);
		// GetAsFloat has to accept both the long and the double the parser produces.
		AdAnywhereManager manager = new GameObject("m").AddComponent<AdAnywhereManager>();
		Assert.Equal((3f, 2.5f), (manager.GetAsFloat(json["a"]), manager.GetAsFloat(json["b"])));
		Assert.Null(AA_MiniJSON.Json.Deserialize("not json"));
	}

	[Fact]
	public void UserDataFilesAreWrittenAndReadBack()
	{
		Play.Start(0);
		AA_Utility.WriteDataToFile("save.txt", "miles 12");
		// The written file ends in CRLF and reads back unchanged, while a missing file reads as an
		// empty string.
		Assert.Equal("miles 12\r\n", File.ReadAllText(Path.Combine(Play.Data, "Documents", "save.txt")));
		Assert.Equal("miles 12\r\n", AA_Utility.ReadDataFromFile("save.txt"));
		Assert.Equal("", AA_Utility.ReadDataFromFile("missing.txt"));
		Assert.Equal("file://" + Path.Combine(Play.Data, "Documents", "x.png"), AA_Utility.GetFilePathWWW("x.png"));
		// On Android GetFilePath joins the user's documents folder with a forward slash instead.
		Application.platform = RuntimePlatform.Android;
		Assert.Equal(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "/x.png", AA_Utility.GetFilePath("x.png"));
	}
}
