/*
 * Starts the game on an absent prefs file, checks PlayWin appears between two and four seconds
 * with its four buttons, that quitting saves first entry, energy and tick, and that a second start
 * reads them back.
 */
using System.IO;
using UnityEngine;
using Xunit;

// The start: scene 0's loader brings the managers, and PlayWin shows 3 seconds later.
public class StartTests {
	[Fact]
	public void FirstRunShowsPlayWinAndStoresTheFirstEntry() {
		string prefs = Path.GetTempFileName();
		// GetTempFileName creates the file, so deleting it lets the first start find no saved
		// prefs.
		File.Delete(prefs);
		Fresh.Start(prefs);
		Fresh.Do("wait 2");
		Assert.Null(UIManager.Instance.currentWin);
		Fresh.Do("wait 2");
		Assert.Equal(WindowName.PlayWin, Fresh.Current);
		Assert.True(Fresh.Shown("Play") && Fresh.Shown("Setting") && Fresh.Shown("TurnTable") && Fresh.Shown("MoreGame"));
		Fresh.Do("quit");
		string saved = File.ReadAllText(prefs);
		Assert.Contains("\"FirstEnter\": 1", saved);
		Assert.Contains("\"energy\": 5", saved);
		Assert.Contains("EnterTick", saved);

		Fresh.Start(prefs);
		Assert.False(PlayerData.isFirstEnter);
		Fresh.Do("wait 4", "click Setting");
		Assert.Equal(WindowName.Setting, Fresh.Current);
		File.Delete(prefs);
	}
}
