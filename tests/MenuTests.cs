/*
 * Drives the menu scene in simulated time and checks its screens: the announcement held back until
 * the new-song screen is dealt with, the music player's order and fades, the one-time song
 * download, car selection with the fade into the drive, a textured fade back to the menu, and the
 * moving menu scenery. Play.Start begins each run and Host.Run advances it; with newData: false
 * the saved Documents folder carries over to the next start.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// A song is pending until its file exists in the Documents folder.
	/// </summary>
	static bool Pending(string song) { return !File.Exists(Path.Combine(Play.Data, "Documents", song)); }

	[Fact]
	public void AnnouncementWaitsForTheSongScreenThenConfirmOrCancel()
	{
		Play.Start(0);
		// The announcement waits at z 1 until the song screen's download is clicked, then takes z
		// 0 with the play button hidden; cancel returns it to z 1 and restores the button.
		Host.Run(10);
		Assert.Equal(1, Play.Z("Announcement"));
		GameObject.Find("NewSongScreen").SendMessage("DownloadSongButton_Clicked");
		Host.Run(2);
		Assert.Equal(0, Play.Z("Announcement"));
		Assert.False(GameObject.Find("PlayButton"));
		GameObject.Find("Announcement").SendMessage("ConfirmButton");
		Assert.True(Play.Said("OpenURL: http://store.example/app/backup-board"));
		GameObject.Find("Announcement").SendMessage("CancelButton");
		Host.Run(1);
		Assert.Equal(1, Play.Z("Announcement"));
		Assert.True(GameObject.Find("PlayButton"));
	}

	[Fact]
	public void MusicPlaysInOrderWrapsBuysAndStops()
	{
		Play.Start(0);
		MusicPlayer music = Play.Get<MusicPlayer>("MusicPlayer");
		Host.Run(9);
		Assert.Equal("", Play.Get<TextMesh>("NowPlayingText").text);
		Assert.True(Play.Said("Sound: song1 plays") && Play.Said("MusicFadeIn plays"));
		Host.Run(2);
		// The title shows about 2 s after the first song starts; 30 s on the second plays and 40 s
		// after that the list wraps to the first.
		Assert.Equal("Song 1", Play.Get<TextMesh>("NowPlayingText").text);
		Host.Run(30);
		Assert.Equal("Song 2", Play.Get<TextMesh>("NowPlayingText").text);
		Assert.True(Play.Said("MusicFadeOut plays"));
		Host.Run(40);
		Assert.Equal("Song 1", Play.Get<TextMesh>("NowPlayingText").text);
		music.SendMessage("BuySong");
		Assert.True(Play.Said("TrackAnywhere: event 1000 101") && Play.Said("OpenURL: http://store.example/music/song1"));
		music.SendMessage("Stop");
		Assert.False(music.player.isPlaying);
		// With shuffle on, both songs still appear once each, and a 44 s run must fade out exactly
		// once.
		music.shuffle = true;
		music.Play();
		Assert.Equal(2, music.orderedPlaylist.Count);
		Assert.NotSame(music.orderedPlaylist[0], music.orderedPlaylist[1]);
		Host.Printed.Clear();
		Host.Run(44);
		Assert.Single(Host.Printed, line => line.Contains("MusicFadeOut"));
	}

	[Fact]
	public void NewSongsDownloadOnceThenTheScreenStaysAway()
	{
		Play.Start(0);
		Host.Run(1);
		Assert.Equal(0, Play.Z("NewSongScreen"));
		Assert.True(Pending("NewSong1.mp3") && Pending("NewSong2.mp3"));
		GameObject.Find("NewSongScreen").SendMessage("DownloadSongButton_Clicked");
		Assert.True(GameObject.Find("ProgressBar"));
		// Downloading fetches both songs within 2 s, clears currentDownload and moves the screen
		// to z 1, where it stays on the next start with the same data.
		Host.Run(2);
		Assert.False(Pending("NewSong1.mp3") || Pending("NewSong2.mp3"));
		Assert.Null(Play.Get<DrankSongCache>("SongCache").currentDownload);
		Assert.Equal(1, Play.Z("NewSongScreen"));
		Play.Start(0, newData: false);
		Host.Run(2);
		Assert.Equal(1, Play.Z("NewSongScreen"));
		Assert.False(Play.Get<NewSongScreen>("NewSongScreen").isShowing);
	}

	[Fact]
	public void CarSelectionSlidesCarsAndPlayLoadsTheDrive()
	{
		Play.Start(0);
		LevelSelectObject selector = Play.Get<LevelSelectObject>("CarSelector");
		selector.SendMessage("NextLevel");
		Host.Run(3);
		Assert.Equal(23, GameObject.Find("Car1").transform.localPosition.x, 0);
		Assert.Equal(11, GameObject.Find("Car0").transform.localPosition.x, 0);
		selector.SendMessage("PreviousLevel");
		selector.SendMessage("PreviousLevel");
		Assert.Equal(2, selector.currentLevel);
		selector.SendMessage("PlayLevel");
		Host.Run(0.3f);
		// The fade is part way in at 0.3 s, level 1 has loaded by 0.7 s with the fade easing off,
		// and the fade object is gone by 1.2 s.
		float alpha = GameObject.Find("Fade").guiTexture.color.a;
		Assert.InRange(alpha, 0.4f, 0.8f);
		Host.Run(0.4f);
		Assert.Equal(1, Application.loadedLevel);
		Assert.True(GameObject.Find("Fade").guiTexture.color.a < 1);
		Host.Run(0.5f);
		Assert.False(GameObject.Find("Fade"));
		Assert.True(GameObject.Find("PlayerCar"));
	}

	[Fact]
	public void FadeWithATextureCoversTheLoad()
	{
		Play.Start(1);
		Texture2D black = new Texture2D(1, 1) { name = "black" };
		// A textured fade keeps that texture nearly opaque over the screen when level 0 has loaded
		// at 1.1 s, and is gone by 2.2 s.
		LevelLoadFade.FadeAndLoadLevel(0, black, 1);
		Host.Run(1.1f);
		Assert.Equal(0, Application.loadedLevel);
		Assert.Same(black, GameObject.Find("Fade").guiTexture.texture);
		Assert.InRange(GameObject.Find("Fade").guiTexture.color.a, 0.8f, 1);
		Host.Run(1.1f);
		Assert.False(GameObject.Find("Fade"));
	}

	[Fact]
	public void MenuSceneryBobsAndSpins()
	{
		Play.Start(0);
		Host.Run(0.8f);
		Transform coin = GameObject.Find("Coin").transform;
		// At 0.8 s the coin's height is 1 + sin(2 × 0.8) × 0.25; for a turn about y a quaternion's
		// y is sin(angle / 2), so 2·asin(y) gives 72° for the coin (90° a second) and 20° for the
		// logo (25° a second).
		Assert.Equal(1 + Mathf.Sin(1.6f) * 0.25f, coin.localPosition.y, 2);
		Assert.Equal(0.8f * 90, 2 * Mathf.Abs(System.MathF.Asin(coin.rotation.y)) / Mathf.Deg2Rad, 0);
		Assert.Equal(0.8f * 25, 2 * Mathf.Abs(System.MathF.Asin(GameObject.Find("Logo").transform.rotation.y)) / Mathf.Deg2Rad, 0);
	}
}
