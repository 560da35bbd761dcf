// One test a job of the game, each playing the example's scenes.
using System.Linq;
using UnityEngine;
using Xunit;

public class JobTests
{
	[Fact]
	public void Menu_shows_the_title_and_Play_loads_the_game()
	{
		Play.Menu();
		Assert.True(Play.Shows("Chroma Blitz"));
		Play.Click("Play");
		// Index 1 is the game scene, the one that shows the full health text and the level bar
		// text at level 0.
		Assert.Equal(1, Application.loadedLevel);
		Assert.True(Play.Shows("100/100"));
		Assert.True(Play.Shows("Lvl 0 (0/100)"));
	}

	[Fact]
	public void Menu_ships_wander_and_the_colours_cycle_faster_over_time()
	{
		Play.Menu();
		// The ships are picked by name and their start points are kept, so the assertion after 600
		// frames can measure how far each has moved.
		var ships = Engine.Objects.Where(o => o.name == "ScreenSaverEnemy").ToList();
		var start = ships.Select(s => s.transform.position).ToList();
		Color first = Camera.main.backgroundColor;
		Engine.Step(600);
		Assert.All(ships.Zip(start), s => Assert.True((s.First.transform.position - s.Second).magnitude > 1));
		Assert.NotEqual(first, Camera.main.backgroundColor);
		// The colour time has to come down to about 4.8 after the 600 frames, and the precision of
		// 1 compares to one decimal place.
		Assert.Equal(4.8f, Camera.main.GetComponent<cameraBGColorLerp>().changeColourTime, 1);
	}

	[Fact]
	public void Keyboard_moves_the_ship_at_capped_speed_on_the_plane_and_screen_and_the_camera_follows()
	{
		Play.Game();
		Input.SetAxis("Horizontal", 1);
		Input.SetAxis("Vertical", 1);
		Engine.Step(30);
		// Both axes are held at 1, yet the speed comes out as 25 and not more, so the diagonal is
		// capped at the same speed as one axis.
		Assert.Equal(25, Play.Player.rigidbody2D.velocity.magnitude, 2);
		Assert.True(Play.Player.transform.position.x > 5 && Play.Player.transform.position.y > 5);
		Engine.Step(240);
		Vector3 onScreen = Camera.main.WorldToViewportPoint(Play.Player.transform.position);
		// After the 240 more frames the ship has to sit near the top right edge of the view: both
		// viewport values between 0.9 and 1.02. The camera follows, but it keeps the ship held
		// there rather than centred.
		Assert.InRange(onScreen.x, 0.9f, 1.02f);
		Assert.InRange(onScreen.y, 0.9f, 1.02f);
		Assert.Equal(0, Play.Player.transform.position.z);
		Assert.True(Camera.main.transform.position.x > 1);
	}

	[Fact]
	public void Mouse_aims_and_fires_a_magazine_then_reloads_with_the_aim_line_in_reload_colours()
	{
		Play.Game();
		// The mouse is held well to the right at mid-height, so the gun should turn to face +x, as
		// the check on right.x after 31 frames shows.
		Play.FireAt(1900, 540);
		Engine.Step(31);
		Assert.Equal(1, Play.Ship.transform.right.x, 1);
		GameObject bullet = GameObject.FindGameObjectWithTag("PlayerBullet");
		// Ten rounds less the one shot leaves 9 in the magazine.
		Assert.True(Play.Shows("9"));
		Engine.Step(90);
		// A destroyed object compares equal to null through the Object operator, so this passes
		// once the bullet has gone.
		Assert.True(bullet == null);
		Engine.Step(180);
		Assert.True(Play.Shows("Reloading"));
		LineRenderer aim = Play.Player.GetComponent<LineRenderer>();
		Assert.True(aim.startColor.r > 0.5f && aim.startColor.g < 0.5f);
		Input.SetButton("Fire1", false);
		Engine.Step(120);
		Assert.True(Play.Shows("10"));
		// The aim line is red while reloading and turns back to green at alpha 0.8 once the
		// magazine is full again.
		Assert.Equal(new Color(0, 1, 0, 0.8f), aim.startColor);
	}

	[Fact]
	public void Player_bullets_hit_enemies_meteors_and_enemy_bullets()
	{
		Play.Game();
		// The enemy sits to the right at x 12, the meteor to the left at x -10 and the enemy
		// bullet above at y 8. The three shots aim right, left and up, and so each one meets a
		// different target.
		EnemyHealth enemy = Play.Spawn<EnemyHealth>(Play.Spawner.NormalEnemies[0], 12, 0);
		MeteorDestroyer meteor = Play.Spawn<MeteorDestroyer>(Play.Spawner.Meteors[0], -10, 0);
		EnemyBullet enemyBullet = Play.EnemyBulletAt(0, 8);
		// The enemy bullet's speed is set to 0 so that it stays where the upward shot will reach
		// it.
		enemyBullet.moveSpeed = 0;
		Play.FireAt(1900, 540);
		Engine.Step(60);
		Assert.True(enemy.Health < enemy.maxHealth);
		Play.FireAt(0, 540);
		Engine.Step(60);
		// The meteor has to survive the hit; what the shot leaves is an Explosion within 2 units
		// of it.
		Assert.True(meteor != null);
		Assert.Contains(Engine.Objects, o => o.name == "Explosion" && (o.transform.position - meteor.transform.position).magnitude < 2);
		Play.FireAt(960, 1080);
		Engine.Step(60);
		Assert.True(enemyBullet == null);
	}

	[Fact]
	public void Enemies_spawn_to_the_cap_with_level_stats_chase_keep_apart_and_fire_rings()
	{
		// At level 2, with no points spent, 600 frames are enough for the spawner to reach its cap
		// of three enemies, each with 110 maximum health.
		Play.Game(2);
		Engine.Step(60 * 10);
		Assert.Equal(3, Play.Spawner.enemies.Count);
		EnemyHealth enemy = Play.Spawner.enemies[0].GetComponent<EnemyHealth>();
		Assert.Equal(110, enemy.maxHealth);

		Play.Game();
		// The far enemy is at (30, 0), the near one at (30, 4) and the rock at (26, 0). Both
		// others are then 4 units from the far enemy, so each shows up in its NearbyObjects, while
		// no enemy lists itself.
		EnemyHealth far = Play.Spawn<EnemyHealth>(Play.Spawner.NormalEnemies[0], 30, 0);
		EnemyHealth near = Play.Spawn<EnemyHealth>(Play.Spawner.NormalEnemies[1], 30, 4);
		GameObject rock = Play.Spawn<Rigidbody2D>(Play.Spawner.Meteors[0], 26, 0).gameObject;
		Engine.Step(2);
		Assert.Contains(near.gameObject, far.NearbyObjects);
		Assert.Contains(rock, far.NearbyObjects);
		Assert.DoesNotContain(far.gameObject, far.NearbyObjects);
		Assert.DoesNotContain(near.gameObject, near.NearbyObjects);
		Engine.Step(30);
		Assert.True(far.transform.position.x < 30);
		int bullets = Play.Count("EnemyBullet");
		Engine.Step(30);
		// Over the next 30 frames each enemy adds as many bullets as its EnemyStrength, so the
		// count grows by the two strengths together.
		Assert.Equal(bullets + far.EnemyStrength + near.EnemyStrength, Play.Count("EnemyBullet"));
	}

	[Fact]
	public void Enemy_bullets_hit_the_ship_shake_the_camera_and_flash_the_background()
	{
		Play.Game();
		// The bullet is placed on the ship at the origin, so it hits on the first frame: 100
		// health less 10 damage gives 90.
		Play.EnemyBulletAt(0, 0).damage = 10;
		Engine.Step();
		Assert.Equal(90, Play.Ship.health);
		Assert.True(Camera.main.GetComponent<Vignetting>().chromaticAberration > 0);
		Engine.Step(3);
		// Three frames later the background has to show the red of the flash, with red above 0.4.
		Assert.True(Camera.main.backgroundColor.r > 0.4f);
	}

	[Fact]
	public void Meteors_come_from_the_edges_at_the_ship_leave_the_screen_and_hit_on_the_way_out()
	{
		Play.Game();
		Engine.Step(65);
		GameObject meteor = Assert.Single(Play.Spawner.meteors);
		Vector3 at = Camera.main.WorldToViewportPoint(meteor.transform.position);
		// The meteor has to start at 0.1 or 0.9 of the view on one axis, within 0.02, and the dot
		// product of its velocity with the way to the ship has to be positive.
		Assert.True(new[] { at.x, at.y }.Any(v => System.Math.Abs(v - 0.1f) < 0.02f || System.Math.Abs(v - 0.9f) < 0.02f));
		Vector2 toShip = Play.Player.transform.position - meteor.transform.position;
		Assert.True(toShip.x * meteor.rigidbody2D.velocity.x + toShip.y * meteor.rigidbody2D.velocity.y > 0);

		// Moving the meteor to x 100 takes it far off screen, and a single frame is enough for it
		// to be destroyed and dropped from the spawner's list.
		meteor.transform.position = new Vector3(100, 0, 0);
		Engine.Step();
		Assert.True(meteor == null);
		Assert.Empty(Play.Spawner.meteors);

		Rigidbody2D rock = Play.Spawn<Rigidbody2D>(Play.Spawner.Meteors[0], 6, 0);
		rock.velocity = new Vector2(-30, 0);
		Engine.Step(10);
		Assert.Equal(100, Play.Ship.health);
		Engine.Step(10);
		Assert.Equal(95, Play.Ship.health);
		Assert.True(rock.velocity.x < -30);
	}

	[Fact]
	public void Kills_score_with_combo_show_points_and_combo_leave_a_corpse_and_heal()
	{
		// Play.Game turns spent index i into row i / 6. Indices 0 to 2 give row 0 three points and
		// 12 to 17 give row 2 all six, at level 9.
		Play.Game(9, 0, 1, 2, 12, 13, 14, 15, 16, 17);
		Play.Ship.health = 50;
		Play.Kill();
		Play.Kill();
		// The first kill scores 100 + 150 = 250 and the second 100 + 2 × 150 = 400, which together
		// make 650. Both sums show as text, and so does the 2x combo.
		Assert.Equal(100 + 150 + 100 + 2 * 150, Play.Gui.Score);
		Assert.All(new[] { "250", "400", "2x Combo" }, text => Assert.True(Play.Shows(text)));
		Assert.Contains(Engine.Objects, o => o.name == "Corpse");
		// The two kills raise health from 50 to 52.
		Assert.Equal(52, Play.Ship.health);
	}

	[Fact]
	public void Score_levels_up_with_text_and_bar_at_100_level_squared_plus_100_up_to_25()
	{
		Play.Game();
		// The threshold for level L is 100 × (L − 1)² + 100. Level 1 is reached at 100, and the
		// next level then needs 200, as the text shows.
		Play.Gui.Score = 100;
		Engine.Step();
		Assert.Equal(1, Play.Gui.Level);
		Assert.True(Play.Shows("Level Up!"));
		Engine.Step();
		Assert.True(Play.Shows("Lvl 1 (100/200)"));
		Assert.Equal(350, GUI.drawn.Single(d => d.text == "ExpBar").shown, 1);
		// Level 11 needs 100 × 10² + 100 = 10100, so 10099 falls one short and stops at level 10.
		Play.Gui.Score = 10099;
		Engine.Step(20);
		Assert.Equal(10, Play.Gui.Level);
		// A score of 1e9 is far past every threshold, yet the level stops at 25, and the text
		// shows the score alone in exponent form.
		Play.Gui.Score = 1e9f;
		Engine.Step(30);
		Assert.Equal(25, Play.Gui.Level);
		Assert.True(Play.Shows("Lvl 25 (1E+09)"));
	}

	[Fact]
	public void Upgrade_grid_spends_points_row_by_row_in_order_with_Reset_and_Resume()
	{
		Play.Game(1);
		Play.Click("Upgrades");
		Assert.True(Play.Gui.attributePointsOpen);
		// Four rows of six make 24 buttons. Locked ones have a style that begins with
		// UpgradeButton, while only one button a row, the next to buy at level 1, has exactly that
		// style.
		Assert.Equal(24, GUI.drawn.Count(d => d.kind == "button" && d.style.StartsWith("UpgradeButton")));
		string[] rows = GUI.drawn.Where(d => d.style == "UpgradeButton").Select(d => d.text).ToArray();
		Assert.Equal(4, rows.Length);
		Play.Click(rows[3]);
		Play.Click(rows[0]);
		Assert.True(Play.Shows("Points available: 22"));
		// Index 18 is the first upgrade of row 3 and 0 the first of row 0, in the order they were
		// bought. The next slot is still -1 because nothing more was spent.
		Assert.Equal(new[] { 18, 0, -1 }, Play.Gui.PointsSpendOrder.Take(3));
		Assert.Equal(new[] { "1", "2" }, GUI.drawn.Where(d => d.style == "BottomRight").Select(d => d.text).OrderBy(t => t));
		Assert.Equal(new[] { 0, 0, 0, 1 }, Play.Gui.shipPoints);
		Assert.Single(GUI.drawn, d => d.text == "Tick");
		// Reset gives back both spent points, from 22 to 24, and Resume then closes the grid.
		Play.Click("Reset");
		Assert.True(Play.Shows("Points available: 24"));
		Play.Click("Resume");
		Assert.False(Play.Gui.attributePointsOpen);
		Assert.Equal(new[] { 0, 0, 0, 0 }, Play.Gui.shipPoints);
	}

	[Fact]
	public void Pause_resumes_restarts_and_goes_to_the_menu_saving_the_stats()
	{
		Play.Game();
		Play.Click("||");
		Assert.True(Play.Shows("Paused"));
		// Pausing stops time by setting the time scale to 0.
		Assert.Equal(0, Time.timeScale);
		Play.Click("Resume");
		Assert.False(Play.Gui.isPaused);
		Play.Gui.Score = 50;
		Play.BuyFirstUpgrade();
		Play.Click("||");
		Play.Click("Restart");
		Assert.Equal(0, Play.Gui.Score);
		// Restart clears the score but keeps the one bought upgrade, leaving 23 points.
		Assert.Equal(23, Play.Gui.AttributePoints);
		Play.Gui.Score = 70;
		Play.Click("||");
		Play.Click("Main Menu");
		Assert.True(Play.Shows("Chroma Blitz"));
		// Going to the menu stores the score of 70 in PlayerPrefs.
		Assert.Equal(70, PlayerPrefs.GetFloat("Score", 0));
	}

	[Fact]
	public void Game_over_at_no_health_offers_Retry_and_Main_Menu()
	{
		Play.Game();
		Play.BuyFirstUpgrade();
		Play.Ship.health = 0;
		Engine.Step(2);
		Assert.True(Play.Shows("Game Over"));
		// The game over screen stops time as the pause does.
		Assert.Equal(0, Time.timeScale);
		Play.Click("Retry");
		Assert.Equal(100, Play.Ship.health);
		Assert.True(Play.Shows("100/100"));
		Assert.Equal(23, Play.Gui.AttributePoints);
		Play.BuyFirstUpgrade();
		// Health below zero ends the run as well as exactly zero does.
		Play.Ship.health = -3;
		Engine.Step(2);
		Play.Click("Main Menu");
		Assert.Equal(0, Application.loadedLevel);
		// The second upgrade brings the saved points to 22. The fallback of 24 would show if
		// nothing were saved.
		Assert.Equal(22, PlayerPrefs.GetInt("AttributePoints", 24));
	}

	[Fact]
	public void Stats_and_upgrades_last_from_one_run_to_the_next()
	{
		Play.Game(2);
		Play.Gui.Score = 300;
		Play.BuyFirstUpgrade();
		Play.Click("||");
		Play.Click("Main Menu");
		// keepPrefs keeps what the last run saved, so the new run has to start from level 2, score
		// 300 and the one upgrade.
		Play.Menu(keepPrefs: true);
		Play.Click("Play");
		Assert.Equal(2, Play.Gui.Level);
		Assert.Equal(300, Play.Gui.Score);
		Assert.Equal(23, Play.Gui.AttributePoints);
		Assert.Equal(new[] { 1, 0, 0, 0 }, Play.Gui.shipPoints);
	}

	[Fact]
	public void Background_is_paced_by_health_and_the_stars_change_over_time()
	{
		Play.Game();
		Engine.Step(600);
		Play.Ship.health = 50;
		Engine.Step(2);
		cameraBGColorLerp colours = Camera.main.GetComponent<cameraBGColorLerp>();
		// At half health the colour time has to be 3, the stars' lifetime 4.6 and their size 1.4,
		// to one decimal place. Their colour has to differ from the first star colour.
		Assert.Equal(3, colours.changeColourTime, 2);
		ParticleSystem stars = GameObject.Find("BGStars").GetComponent<ParticleSystem>();
		Assert.Equal(4.6f, stars.startLifetime, 1);
		Assert.Equal(1.4f, stars.startSize, 1);
		Assert.NotEqual(colours.Starcolors[0], stars.startColor);
	}

	[Fact]
	public void Row_0_slows_time_with_the_combo_and_after_a_kill()
	{
		Play.Game(6, 0, 1, 2, 3, 4, 5);
		Play.Kill();
		// With six row 0 points, a kill brings the time scale to (1 − 0.05) / 2 = 0.475, and it is
		// back at 1 after 150 frames.
		Assert.Equal((1 - 0.05f) / 2, Time.timeScale, 3);
		Engine.Step(150);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void Web_player_hints_at_a_gamepad_and_objects_deactivate_or_go_after_their_time()
	{
		Play.Game();
		Application.platform = RuntimePlatform.WindowsWebPlayer;
		Engine.Step();
		// A web player with no gamepad names shows the hint, and giving a joystick name hides it
		// on the next frame.
		Assert.True(Play.Shows("Plays best on a gamepad"));
		Input.SetJoystickNames("Pad");
		Engine.Step();
		Assert.False(Play.Shows("Plays best on a gamepad"));

		var flasher = new GameObject("Flasher");
		flasher.AddComponent<DeactivateAfterTime>().activeDuration = 1;
		Play.Kill();
		// With an active duration of 1, the flasher is still active after 57 frames and inactive
		// by 59. The corpse from the kill outlasts it but is gone 90 frames later.
		Engine.Step(57);
		Assert.True(flasher.activeSelf);
		Engine.Step(2);
		Assert.False(flasher.activeSelf);
		Assert.Contains(Engine.Objects, o => o.name == "Corpse");
		Engine.Step(90);
		Assert.DoesNotContain(Engine.Objects, o => o.name == "Corpse");
	}
}
