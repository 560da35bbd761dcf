// The rules that the jobs rest on: input paths, weapon upgrades, damage, combo, upgrade order and kept stats.
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests
{
	[Fact]
	public void Gamepad_and_touch_sticks_move_aim_and_fire()
	{
		Play.Game();
		Input.SetJoystickNames("Pad");
		Input.SetAxis("ControllerX", 1);
		Input.SetAxis("ControllerY", 1);
		Input.SetAxis("ControllerRightX", 1);
		Engine.Step(31);
		Vector2 velocity = Play.Player.rigidbody2D.velocity;
		// The stick's X and Y at 1 give a velocity with x above 0 and y below 0, so the
		// controller's Y axis runs opposite to the world's. The right stick's X aims along +x.
		Assert.True(velocity.x > 0 && velocity.y < 0);
		Assert.Equal(1, Play.Ship.transform.right.x, 2);
		Assert.Equal(1, Play.Count("PlayerBullet"));

		Play.Game();
		Application.platform = RuntimePlatform.Android;
		// The touch on the left half drives movement and the one on the right drives aim. The
		// first moves 80 pixels up and right, which gives a diagonal capped at 25 with equal x and
		// y, and the second moves straight up, which points the ship along +y.
		Input.AddTouch(new Vector2(300, 300), TouchPhase.Began);
		Input.AddTouch(new Vector2(1600, 300), TouchPhase.Began);
		Engine.Step();
		Input.AddTouch(new Vector2(380, 380), TouchPhase.Moved);
		Input.AddTouch(new Vector2(1600, 380), TouchPhase.Moved);
		Engine.Step(30);
		velocity = Play.Player.rigidbody2D.velocity;
		Assert.Equal(25, velocity.magnitude, 2);
		Assert.Equal(velocity.x, velocity.y, 2);
		Assert.Equal(1, Play.Ship.transform.right.y, 2);
		Assert.Equal(1, Play.Count("PlayerBullet"));
	}

	[Theory]
	[InlineData(0, 1)]
	[InlineData(3, 2)]
	[InlineData(6, 3)]
	public void Row_3_fires_more_bullets_a_shot_and_each_uses_a_round(int points, int bullets)
	{
		// Range(18, points) spends the first indices of row 3 at the same level, and each shot
		// uses one round per bullet: 10 − bullets remain.
		Play.Game(points, Enumerable.Range(18, points).ToArray());
		Play.FireAt(1900, 540);
		Engine.Step(31);
		Assert.Equal(bullets, Play.Count("PlayerBullet"));
		Assert.True(Play.Shows((10 - bullets).ToString()));
	}

	[Fact]
	public void Reload_refills_to_the_row_1_magazine_after_the_row_3_reload_time_even_from_below_zero()
	{
		// Indices 6, 7 and 8 are three row 1 points and 18 to 23 are the whole of row 3. The
		// magazine is then 16, and three bullets a shot take it 16, 13, 10, 7, 4, 1, −2 before the
		// reload starts.
		Play.Game(9, 6, 18, 19, 20, 21, 22, 23, 7, 8);
		WeaponFire weapon = GameObject.Find("Gun").GetComponent<WeaponFire>();
		Play.FireAt(1900, 540);
		Engine.Step(3);
		Assert.Equal(16, weapon.magSize);
		while (!weapon.isReloading) Engine.Step();
		Assert.Equal(-2, weapon.numberOfBulletsInMag);
		Input.SetButton("Fire1", false);
		// The reload still runs at 80 frames but has ended by 86, and it refills to the full 16
		// even from below zero.
		Engine.Step(80);
		Assert.True(weapon.isReloading);
		Engine.Step(6);
		Assert.False(weapon.isReloading);
		Assert.True(Play.Shows("16"));
	}

	[Fact]
	public void Explosive_bullets_from_row_1_hurt_enemies_near_the_hit()
	{
		Play.Game(3, 6, 7, 8);
		EnemyHealth hit = Play.Spawn<EnemyHealth>(Play.Spawner.NormalEnemies[0], 10, 0);
		EnemyHealth near = Play.Spawn<EnemyHealth>(Play.Spawner.NormalEnemies[0], 10, 2.2f);
		Engine.Step();
		// Both enemies are held still, so the near one stays 2.2 units from the one that is hit.
		// 120 health less 115 of splash damage leaves 5.
		hit.moveSpeed = near.moveSpeed = 0;
		hit.attackTimer = near.attackTimer = -10;
		Play.FireAt(1900, 540);
		Engine.Step(60);
		Assert.Equal(120 - 115, near.Health);
		Assert.True(hit.Health < 0);
	}

	[Fact]
	public void Armour_from_row_2_takes_a_tenth_off_enemy_bullet_damage()
	{
		Play.Game(3, 12, 13, 14);
		Play.EnemyBulletAt(0, 0).damage = 10;
		Engine.Step();
		// Three row 2 points cut the 10 damage to 9 and raise maximum health to 130, so the ship
		// drops from 100 to 91.
		Assert.Equal(91, Play.Ship.health);
		Assert.True(Play.Shows("91/130"));
	}

	[Fact]
	public void Homing_bullets_turn_toward_the_ship()
	{
		Play.Game();
		EnemyBullet homing = Play.EnemyBulletAt(0, 10, 1);
		homing.turnSpeed = 2;
		homing.moveSpeed = 5;
		Engine.Step(60);
		// A homing bullet placed 10 above the ship has to turn to point mostly downward and move
		// toward it.
		Assert.True(homing.transform.right.y < -0.5f);
		Assert.True(homing.transform.position.y < 10);
	}

	[Fact]
	public void Combo_counts_kills_within_the_row_0_window_and_then_starts_again()
	{
		Play.Game(2, 0, 1);
		Play.Kill();
		Play.Kill();
		// With two row 0 points, two quick kills score 100 + 100 and then 100 + 2 × 100, which
		// makes 500. After 45 frames the combo has run out, so the next kill adds only 100 + 100.
		Assert.Equal(100 + 100 + 100 + 2 * 100, Play.Gui.Score);
		Engine.Step(45);
		Play.Kill();
		Assert.Equal(500 + 100 + 100, Play.Gui.Score);
	}

	[Fact]
	public void Locked_upgrades_cannot_be_bought_and_game_over_keeps_spent_points_but_not_the_level()
	{
		Play.Game(4);
		Play.Click("Upgrades");
		// A locked upgrade takes no point when clicked, so all 24 remain.
		Play.Click(GUI.drawn.First(d => d.style == "UpgradeButtonLocked").text);
		Assert.True(Play.Shows("Points available: 24"));
		Play.Click(GUI.drawn.First(d => d.style == "UpgradeButton").text);
		Play.Click("Resume");
		Play.Click("||");
		Play.Click("Main Menu");
		Play.Click("Play");
		Play.Ship.health = 0;
		Engine.Step(2);
		Play.Click("Main Menu");
		Play.Click("Play");
		// After game over the level goes back to 0, while the spent point and its place in the
		// spend order are kept.
		Assert.Equal(0, Play.Gui.Level);
		Assert.Equal(23, Play.Gui.AttributePoints);
		Assert.Equal(0, Play.Gui.PointsSpendOrder[0]);
	}
}
