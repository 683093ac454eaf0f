/*
 * Drives rounds of the game through the Play helpers (presses, taps, releases, waits) and checks
 * the resulting scene objects, animation states, static game fields and stored prefs. Most facts
 * start with Play.Round, some passing a callback that writes challenge prefs; the curve fact loads
 * the main menu scene instead.
 */
using System.Linq;
using PathologicalGames;
using SIS;
using UnityEngine;
using Xunit;

public class ShootingTests
{
	/// <summary>
	/// Picks the last "ammu_ball(Clone)" in the order Engine.SceneObjects returns, which tests read
	/// right after a shot; Enumerable.Last throws if no such object exists.
	/// </summary>
	static GameObject Ball() { return Engine.SceneObjects().Last(o => o.name == "ammu_ball(Clone)"); }

	[Fact]
	public void AShotComesFromThePoolWithTheRingAndTheMagazineReloads()
	{
		Play.Round();
		Play.Press(5, 0);
		GameObject ball = Ball();
		// A fired ball must be parented under the ammo pool's transform and sit on the Player
		// layer.
		Assert.Same(PoolManager.Pools[DestroyMe.POOL_AMMU].transform, ball.transform.parent);
		Assert.Equal(LayerMask.NameToLayer("Player"), ball.layer);
		Play.Press(8, 3);
		// Holding the press at a second point must grow the aim ring past half scale before
		// release.
		Assert.True(GameObject.Find("AimRing(Clone)").transform.localScale.x > 0.5f);
		Play.Release();
		// After release the ball goes straight up at speed 7, compared to three decimals.
		Assert.Equal(7f, ball.GetComponent<Rigidbody2D>().velocity.y, 3);
		Assert.Equal(0f, ball.GetComponent<Rigidbody2D>().velocity.x, 3);
		// The shot plays the fade-out on "bullet (6)", marking one round used.
		Assert.Equal("bullet_fade_out", Play.State("bullet (6)"));

		// Six more taps, seven shots in all, empty the magazine and start the reloading pulse.
		for (int i = 0; i < 6; i++) Play.Tap(5, 0);
		Assert.Equal("reloading_pulse", Play.State("ReloadingText"));
		// The ball count before a tap during reload must be unchanged afterwards, while the
		// warning animation plays.
		int balls = Play.Count("ammu_ball(Clone)");
		Play.Tap(5, 0);
		Assert.Equal(balls, Play.Count("ammu_ball(Clone)"));
		Assert.Equal("reloading_warning_tap", Play.State("ReloadingWarning"));
		// After 1.4 s the bullets fade back in, the reload text fades out, and the next tap adds
		// one ball.
		Play.Wait(1.4f);
		Assert.Equal("bullet_fade_in", Play.State("bullet (0)"));
		Assert.Equal("fade_out", Play.State("ReloadingText"));
		Play.Tap(5, 0);
		Assert.Equal(balls + 1, Play.Count("ammu_ball(Clone)"));
	}

	[Fact]
	public void APressTooCloseToABrickIsRefusedWithTheSign()
	{
		Play.Round();
		Play.Tap(5, 0);
		// A second press near a brick must fire nothing: still one ball moving at 7, and one
		// TooCloseSign spawned.
		Play.Press(1.5f, 10);
		Play.Release();
		Assert.Equal(1, Play.Count("ammu_ball(Clone)"));
		Assert.Equal(7f, Ball().GetComponent<Rigidbody2D>().velocity.y, 3);
		Assert.Equal(1, Play.Count("TooCloseSign(Clone)"));
		Assert.Equal("", Play.State("bullet (5)"));
	}

	[Fact]
	public void PowerupsChangeTheShotUntilTheirBarRunsOut()
	{
		Play.Round();
		Play.Hang();
		Play.Click("powerup_giant_ball(Clone)");
		Assert.Equal("GIANT BALL", Play.Text("PowerUpNameText"));
		Assert.True(Play.Find("PowerUpBar").GetComponent<SpriteRenderer>().enabled);
		Play.Tap(5, 0);
		// Giant ball scales the shot to 1.35 and turns on its third child.
		Assert.Equal(1.35f, Ball().transform.localScale.x, 3);
		Assert.True(Ball().transform.GetChild(2).gameObject.activeSelf);

		SwipeInput swipe = Play.Find("SwipeController").GetComponent<SwipeInput>();
		// Modes are switched directly on the SwipeInput component; speedball doubles the speed
		// from 7 to 14.
		swipe.setPowerUpMode(SwipeInput.POWERUP_SPEEDBALL);
		Play.Tap(2, 0);
		Assert.Equal(14f, Ball().GetComponent<Rigidbody2D>().velocity.y, 3);
		swipe.setPowerUpMode(SwipeInput.POWERUP_DOUBLEBALL);
		Play.Tap(8, 0);
		// Double ball spawns a parent holding at least two bodies moving upward faster than 6.
		Assert.Equal(2, GameObject.Find("double_ammu(Clone)").GetComponentsInChildren<Rigidbody2D>().Count(b => b.velocity.y > 6));

		swipe.setPowerUpMode(SwipeInput.POWERUP_FOLLOWBALL);
		int rings = Play.Count("AimRing(Clone)");
		Play.Press(1, 0);
		// Follow ball aims at the brick: the unit vector from (1,0,0) toward Brick, times 7; a
		// brick at (1,7,0) gives x = 0.
		Vector3 toBrick = (Play.Find("Brick").transform.position - new Vector3(1, 0, 0)).normalized * 7;
		Assert.Equal(toBrick.x, Ball().GetComponent<Rigidbody2D>().velocity.x, 3);
		// The follow-ball press adds no aim ring.
		Assert.Equal(rings, Play.Count("AimRing(Clone)"));
		Play.Release();

		// The mode must still be active at 9.9 s and gone at 10.1 s, with the bar hidden.
		Play.Wait(9.9f);
		Assert.Equal(SwipeInput.POWERUP_FOLLOWBALL, SwipeInput.POWERUP_STATUS);
		Play.Wait(0.2f);
		Assert.Equal(SwipeInput.POWERUP_NOPOWERUP, SwipeInput.POWERUP_STATUS);
		Assert.False(Play.Find("PowerUpBar").GetComponent<SpriteRenderer>().enabled);
	}

	/// <summary>
	/// Writes the challenge-on flag, the challenge number and the reached count, the last under a
	/// literal key.
	/// </summary>
	static void Challenge(int number, int reached)
	{
		PlayerPrefs.SetInt(ChallengeScript.PREFS_CHALLENGE_ON, 1);
		PlayerPrefs.SetInt(ChallengeScript.PREFS_ACT_CHALLENGE_NUMBER, number);
		PlayerPrefs.SetInt("PREFS_ACT_REACHED_NUMBER", reached);
	}

	[Fact]
	public void ALongShotExplodesTheBrickAndCompletesTheChallenge()
	{
		// Challenge 2 with 4 reached; one exploded brick must bring the amount to 5 and show
		// "5/5".
		Play.Round(() => Challenge(2, 4));
		Play.Hang();
		Play.Tap(5, 0);
		Play.Until(() => GameObject.Find("BrickExplosion(Clone)") != null);
		GameObject brick = Engine.SceneObjects().Single(o => o.name == "Brick" && o.GetComponent<ObstacleScript>().explosionDone);
		Assert.Equal(brick.GetComponent<SpriteRenderer>().color, GameObject.Find("BrickExplosion(Clone)").GetComponent<SpriteRenderer>().color);
		Assert.Equal(1, Play.Count("BrickMuzzle(Clone)"));
		Assert.Equal(5, ChallengeScript.ACT_AMOUNT);
		Assert.Equal("5/5", Play.Text("ChallengeOneUp(Clone)"));
		Assert.True(BirdMovement.challengeCompleted);
		// GetInt defaults to 1 here, so the pref must actually be written as 0 for this to pass.
		Assert.Equal(0, PlayerPrefs.GetInt(ChallengeScript.PREFS_CHALLENGE_ON, 1));
		// The text's first two lines read CHALLENGE COMPLETED; after 3 s the coin funds must be
		// one more than the number that starts the third line.
		string[] lines = Play.Text("ChallengeCompletedText(Clone)").Split('\n');
		Assert.Equal("CHALLENGE COMPLETED", lines[0] + " " + lines[1]);
		Assert.Equal(5, Play.Count("Coin(Clone)"));
		Play.Wait(3);
		Assert.Equal(1 + int.Parse(lines[2].Split(' ')[0]), DBManager.GetFunds("coins"));
		Assert.Null(GameObject.Find("ChallengeCompletedText(Clone)"));
		BirdMovement.showGameOverScreen = true;
		Play.Wait(0.4f);
		Assert.StartsWith("You get ", Play.Text("ChallengeAddText"));
		Assert.Equal("bg_bar_challenge_completed", Play.State("bg_bar_challenge_completed"));
	}

	[Fact]
	public void OnlyABallThatTouchedNothingButBricksCountsAsANoWallShot()
	{
		Play.Round(() => Challenge(3, 0));
		Play.Tap(5, 0);
		// Waits for either a count or an explosion; the shot from x 5 must leave the amount at 0.
		Play.Until(() => ChallengeScript.ACT_AMOUNT > 0 || GameObject.Find("BrickExplosion(Clone)") != null);
		Assert.Equal(0, ChallengeScript.ACT_AMOUNT);
		Play.Wait(0.5f);
		// A shot from x 5.8 must raise the amount to 1 and show NoWallShotText.
		Play.Tap(5.8f, 0);
		Play.Until(() => ChallengeScript.ACT_AMOUNT == 1);
		Play.Wait(0.2f);
		Assert.Equal(1, Play.Count("NoWallShotText(Clone)"));
	}

	[Fact]
	public void ABallThatHitsACoinCreditsItAtTheCounter()
	{
		Play.Round();
		Play.Tap(5, 0);
		// Once the field coin is gone, funds and CoinText read 1 and the CoinCamera animation has
		// played once.
		Play.Until(() => Play.Find("FieldCoin") == null);
		Assert.Equal(1, DBManager.GetFunds("coins"));
		Assert.Equal("1", Play.Text("CoinText"));
		Assert.Equal(1, Play.Find("CoinCamera").GetComponent<Animation>().plays);
	}

	[Fact]
	public void TheLevelStreamSpawnsWarnsOpensDoorsAndCleansUp()
	{
		Play.Round();
		Assert.Equal(1, Play.Count("Tutorial_hitbutton(Clone)"));
		Assert.Equal(1, Play.Count("DoorMark(Clone)"));
		Play.Until(() => Play.Count("WarnSign(Clone)") > 0);
		Play.Until(() => Engine.SceneObjects().Count(o => o.name.StartsWith("Level") && o.name.EndsWith("(Clone)")) == 2);
		GameObject second = Engine.SceneObjects().Last(o => o.name.StartsWith("Level") && o.name.EndsWith("(Clone)"));
		// The second level piece spawns at y 45.3.
		Assert.Equal(new Vector3(0, 45.3f, 0), second.transform.position);
		Play.Wait(0.1f);
		Assert.Equal(0, Play.Count("PieceLight"));

		GameObject door = Play.Find("Door");
		Play.Tap(8.5f, 0);
		// Tapping at x 8.5 slides the door right past 9.8 and disables its child collider.
		Play.Until(() => door.transform.position.x > 9.8f);
		Assert.False(door.transform.GetChild(0).GetComponent<PolygonCollider2D>().enabled);

		GameObject first = Engine.SceneObjects().First(o => o.name.StartsWith("Level") && o.name.EndsWith("(Clone)"));
		// Waits up to 4 × 5 s; Unity's == null is true once the first level object is destroyed.
		for (int i = 0; i < 4 && first != null; i++) Play.Wait(5);
		Assert.True(first == null);
	}

	[Fact]
	public void RingsFadeAndABallGoesBackToItsPoolForTheNextShot()
	{
		Play.Round();
		Play.Hang();
		Play.Tap(5, 0);
		GameObject ball = Ball();
		GameObject ring = GameObject.Find("AimRing(Clone)");
		Play.Wait(1);
		// The ring is gone after 1 s, and the ball is deactivated by 4.1 s.
		Assert.True(ring == null);
		Play.Wait(3.1f);
		Assert.False(ball.activeSelf);
		Play.Tap(5, 0);
		// The next shot reuses that same ball object, active again.
		Assert.Same(ball, Ball());
		Assert.True(ball.activeSelf);
	}

	[Fact]
	public void MakeSmoothCurveSamplesTheBezierThroughThePoints()
	{
		Play.Load("MainMenuScene");
		GameObject[] points = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			points[i] = new GameObject("p" + i);
			// Points are (0,0), (3,3), (6,0), (9,3).
			points[i].transform.position = new Vector3(i * 3, i % 2 * 3, 0);
		}
		Vector3[] curve = Curver.MakeSmoothCurve(points, 3);
		// Four points with smoothness 3 give 12 samples, starting at the first point and ending at
		// the last; a single point yields one entry.
		Assert.Equal(12, curve.Length);
		Assert.Equal(new Vector3(0, 0, 0), curve[0]);
		Assert.Equal(new Vector3(9, 3, 0), curve[11]);
		Assert.Single(Curver.MakeSmoothCurve(new[] { points[0] }, 0.2f));
	}
}
