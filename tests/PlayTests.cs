/*
 * These tests drive the game by passing scripted input strings ("tap", "wait", "press", "back") to
 * Play, then check scene objects, score text, PlayerPrefs and the log. Each test sets its starting
 * state through Config, Player.Reset or PlayerPrefs and enters a mode through the inherited
 * helpers. Lines and Y read the Line children of SpawnManager so that positions of the character,
 * camera, power-ups and hazards can be compared to the height of a numbered row.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests : GameTest {

	private static Line[] Lines() {
		// Each call looks the rows up again because play spawns more of them: the endless tests
		// see 18 rows at the start and 24 after six hops.
		return Find("SpawnManager").GetComponentsInChildren<Line>();
	}

	private static float Y(Line[] lines, int index) {
		// Single throws if no row, or more than one row, has this index, so it also checks that
		// each index is unique.
		return lines.Single(l => l.index == index).transform.position.y;
	}

	[Fact]
	public void ArcadeLevelsCountDownToTheEndLineAndLevelsOneAndThreeAreBuiltByHand() {
		// For each arcade level the test resets the player and reloads the scene, so one level's
		// objects do not carry into the next.
		foreach (int level in new[] { 0, 1, 3, 12 }) {
			Player.Reset();
			PlayerPrefs.SetInt("arcade", level);
			Menu();
			Play("press MainMenu LoadScene 2Arcade", "wait 1");
			Line[] lines = Lines();
			// A level gets level + 6 rows in descending child order, so level 3 expects indexes 5,
			// 4, 3, 2, 1, 0, and level 12 expects 17 down to 0.
			Assert.Equal(Enumerable.Range(0, level + 6).Reverse(), lines.Select(l => l.index));
			Assert.StartsWith("LineEnd", lines.Last().gameObject.name);
			if (level == 1) Assert.Equal(Y(lines, 2), Player.Objects.Single(o => o.CompareTag("obstacle")).transform.position.y);
			if (level == 3) {
				Assert.Equal(Y(lines, 5), Find("Shield(Clone)").transform.position.y);
				Assert.Equal(Y(lines, 3), Find("Boost(Clone)").transform.position.y);
			}
		}
		// The check holds whichever state TimesUpLabel starts in, as long as it flips within half
		// a second.
		bool shown = Find("TimesUpLabel") != null;
		Play("wait 0.5");
		Assert.Equal(!shown, Find("TimesUpLabel") != null);
		Assert.Equal(0, Find("LevelText").GetComponent<UnityEngine.UI.Text>().alpha);
		Play("press LevelText FadeIn", "wait 0.3");
		Assert.Equal(1, Find("LevelText").GetComponent<UnityEngine.UI.Text>().alpha, 2);
	}

	[Fact]
	public void TapsHopLineByLineWithOneBufferedTapUntilAHitKills() {
		Endless();
		Assert.Equal(18, Lines().Length);
		// The second tap comes during the first hop and the third is dropped, so the score reads
		// 2, not 3.
		Play("tap", "wait 0.1", "tap", "tap", "wait 0.8");
		Assert.Equal("2", TextOf("Score"));
		Assert.Equal(Y(Lines(), 2), Find("Character").transform.position.y);
		// The camera follows 2.66 units above the character's row, compared to two decimal places.
		Assert.Equal(Y(Lines(), 2) + 2.66f, Camera.main.transform.position.y, 2);
		// A tap while paused must not score.
		Play("back", "tap", "wait 1");
		Assert.NotNull(Find("Pause"));
		Assert.Equal("2", TextOf("Score"));
		Play("back");
		// A wait of 0.35 seconds lets each hop finish, so four taps raise the score from 2 to 6
		// and the row count from 18 to 24.
		for (int i = 0; i < 4; i++) Play("tap", "wait 0.35");
		Assert.Equal("6", TextOf("Score"));
		Assert.Equal(24, Lines().Length);
		Hit();
		Assert.False(Alive());
		Assert.Equal(6, PlayerPrefs.GetInt("endless"));
		Play("tap", "wait 3");
		Assert.Equal("6", TextOf("BestScore"));
		Assert.NotNull(Find("CrossPromotion"));
		Assert.Contains("Analytics: EndlessMode_Lose score=6", Log);
		Play("back", "wait 0.1");
		Assert.Equal("1MainMenu", Player.scene);
	}

	[Fact]
	public void ReviveIsOfferedEveryNthPlayOnceARunAndTheScoreScreenButtonsWork() {
		// With numberOfPlaysForRevive=2 the first death shows no offer, and the retry (the second
		// play) does.
		Config("version=2\nnumberOfPlaysForRevive=2");
		Endless();
		Hit();
		Play("wait 3");
		Assert.NotNull(Find("ScoreScreen"));
		Assert.Contains("Analytics: EndlessMode_Lose score=0", Log);
		Play("press GameOver NoAds", "press GameOver RateUs", "press GameOver OpenLeaderboards", "press GameOver LoadScene 3Endless", "wait 1");
		Assert.Contains("purchase not paid: YOUR_NO_ADS_PRODUCT_ID", Log);
		Assert.Contains("Analytics: EndlessModeCompleteScreen_RateUs", Log);
		Assert.Contains("Play Games leaderboards:", Log);
		Assert.Contains("Analytics: EndlessModeCompleteScreen_Retry score=0", Log);
		Hit();
		Play("wait 2");
		Assert.NotNull(Find("Revive"));
		Assert.Equal(0, Time.timeScale);
		Play("press GameOver Yes", "wait 1.2");
		Assert.Contains("Video ad shown", Log);
		Assert.True(Alive());
		Play("tap", "wait 0.5");
		Assert.Equal("1", TextOf("Score"));
		Hit();
		Play("wait 3");
		// This run has already been revived, so the second death goes straight to the score
		// screen.
		Assert.Null(Find("Revive"));
		Assert.NotNull(Find("ScoreScreen"));
		Assert.Contains("Interstitial ad shown", Log);
		Play("press GameOver LoadScene 3Endless", "wait 1");
		Hit();
		Play("wait 3");
		Assert.Null(Find("Revive"));
		Play("press GameOver LoadScene 1MainMenu", "wait 1");
		Assert.Equal("1MainMenu", Player.scene);
	}

	[Fact]
	public void HazardsAndPowerUpsWaitForTheirMinLevels() {
		// A 100 per cent chance puts a power-up on every allowed row, so the min-level rules alone
		// decide where they appear.
		Config("version=2\npowerUpPerCentChance=100\ngapMinLevel=10\nshockMinLevel=10");
		Endless();
		Line[] lines = Lines();
		var powerUps = Player.Objects.Where(o => o.CompareTag("shield") || o.CompareTag("doubleJump")).Select(o => o.transform.position.y);
		Assert.DoesNotContain(Y(lines, 1), powerUps);
		Assert.Contains(Y(lines, 3), powerUps);
		Assert.All(lines.Where(l => l.CompareTag("gap")), l => Assert.True(l.index > 10));
		Assert.All(Player.Objects.Where(o => o.GetComponent<ShockHolder>() != null), o => Assert.True(o.transform.position.y >= 15));
		Assert.Contains(Player.Objects, o => o.GetComponent<ShockHolder>() != null);
	}

	[Fact]
	public void AShieldAbsorbsExactlyOneHit() {
		Config("version=2\npowerUpPerCentChance=100");
		Endless();
		Hit("shield");
		Play("wait 0.1");
		Assert.NotNull(Find("ShieldCircle"));
		Hit();
		Assert.True(Alive());
		Assert.Null(Find("ShieldCircle"));
		Hit();
		Assert.False(Alive());
	}

	[Fact]
	public void ABoostSkipsALineAndAShotBreaksItsHeadAndKills() {
		Config("version=2\npowerUpPerCentChance=100\npowerUpMinLevel=7");
		Endless();
		for (int i = 0; i < 5; i++) Play("tap", "wait 0.35");
		// After five hops the score is 5, and the boosted tap skips a line, giving 7.
		GameObject boost = Hit("doubleJump");
		Play("tap", "wait 0.5");
		Assert.Equal("7", TextOf("Score"));
		Assert.Equal(24, Lines().Length);
		// Unity's overloaded == treats a destroyed object as null.
		Assert.True(boost == null);
		Play("wait 2");
		int heads = Player.Objects.Count(o => o.GetComponent<ShockHead>() != null);
		Hit("projectile");
		Assert.False(Alive());
		Assert.Equal(heads - 1, Player.Objects.Count(o => o.GetComponent<ShockHead>() != null));
	}

	[Fact]
	public void AGapKillsOnlyWhileItsAlphaIsAboveTheLimitAndThenStops() {
		Endless();
		GameObject gap = Player.Objects.First(o => o.CompareTag("gap"));
		bool open = false, closed = false;
		// This samples about two seconds of play and requires the collider to be on exactly when
		// alpha is above 0.5.
		for (int i = 0; i < 100; i++) {
			Play("wait 0.02");
			float alpha = gap.GetComponent<SpriteRenderer>().color.a;
			Assert.Equal(alpha > 0.5f, gap.GetComponent<BoxCollider2D>().enabled);
			open |= alpha > 0.5f;
			closed |= alpha < 0.5f;
		}
		Assert.True(open && closed);
		while (gap.GetComponent<BoxCollider2D>().enabled) Play("wait 0.02");
		// Moving the character directly skips any hop, so the score stays 0 while the run ends and
		// the gap's fade stops.
		Find("Character").transform.position = gap.transform.position;
		Play("wait 1.2");
		Assert.Equal("0", TextOf("Score"));
		float stopped = gap.GetComponent<SpriteRenderer>().color.a;
		Play("wait 0.5");
		Assert.Equal(stopped, gap.GetComponent<SpriteRenderer>().color.a);
		Assert.Contains("Analytics: EndlessMode_Lose score=0", Log);
	}
}
