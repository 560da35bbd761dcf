/*
 * Runs the in-game HUD, pause screen, upgrade grid and game-over screen through OnGUI. It also
 * holds the level, score, combo and upgrade state that EnemyHealth reads and writes. Level, Score,
 * AttributePoints, PointsSpendOrder and currentInvestmentDownLines live in PlayerPrefs: Start
 * loads them, SaveStats writes them and resetStats zeroes Level and Score. Buying an upgrade
 * records its grid index, and UpdateShipUpgrades rebuilds shipPoints from that record, counting
 * only as many purchases as the current Level. Each GUI pass, shipPoints then sets the combo
 * window, combo bonus and Time.timeScale.
 */
using UnityEngine;

public class GameGUI : MonoBehaviour {
	
	public	GUISkin			GUIskin;
	public	bool			isPaused;
	public	bool			attributePointsOpen;
	public	bool			gameOver;
	public	float			Score;
	public	int				Level;
	private	float			ScoreTillNextLevel;
	public 	int				AttributePoints ;
	public	Texture2D		Tick;
	
	// mult control
	public	float			comboDuration = 0.5f; // seconds
	public	float			comboBonus = 100.0f;
	public	float			timeSinceLastKill;
	public	int				currentCombo;
	
	// Upgrades
	public 	string[]		UpgradeDescriptions;
	/// <summary>
	/// Counted purchases per grid row, rebuilt by UpdateShipUpgrades. Row 0 drives the combo and
	/// time effects, and row 2 drives the heal on kill in EnemyHealth.
	/// </summary>
	public int[]			shipPoints = new int[4];
	
	public GameObject		Player;
	public GameObject		InGameText;
	
	// Expbar
	public 	Texture2D		ExpBarBG;
	public 	Texture2D		ExpBar;
	private float			expBarPercentage = 1.0f;
	private Vector2			ExpBarSize = new Vector2(700, 70);
	private Vector2			ExpBarPos = new Vector2(0, 0);
		
	
	private	Vector2			upgradeButtonSize			= new Vector2(308 , 175);
	private Vector2			UpgradeButtonMargin			= new Vector2(10 , 120);
	private Vector2			UpgradeButtonSeparation		= new Vector2(10 , 45);
	
	/// <summary>
	/// Slot n holds the grid index (0 to 23) of the nth purchase, or -1 while that slot is unused.
	/// </summary>
	public int[]			PointsSpendOrder	= new int[24]; // upgrades in the order the player chose
	/// <summary>
	/// Purchases per row. The only buyable column in a row is the one equal to this count.
	/// </summary>
	public int[]			currentInvestmentDownLines			= new int[4];
	
	void Start()
	{
		// Restores normal speed, because the pause and game-over screens reload the scene while
		// timeScale is 0.
		Time.timeScale = 1;
		
		Level 				= PlayerPrefs.GetInt("Level", 0);
		Score 				= PlayerPrefs.GetFloat("Score", 0);
		// The default of 24 matches the 4 by 6 upgrade grid and the 24 spend-order slots.
		AttributePoints 	= PlayerPrefs.GetInt("AttributePoints", 24);
		
		for(int i = 0; i < PointsSpendOrder.Length; i++)
		{
			PointsSpendOrder[i] = PlayerPrefs.GetInt("PointsSpendOrder" + i, -1);
		}
		
		for(int i = 0; i < currentInvestmentDownLines.Length; i++)
		{
			currentInvestmentDownLines[i] = PlayerPrefs.GetInt("currentInvestmentDownLines" + i, 0);
		}

		Player 				= GameObject.FindGameObjectWithTag("Player");
		
		UpdateShipUpgrades();
	}
	
	void OnGUI() 
	{	
		// Calculate combo properties
		comboDuration = 0.5f + shipPoints[0] * 0.1f;
		// With three row-0 upgrades, the combo window is 0.8 s and each combo step is worth 150
		// points.
		comboBonus = shipPoints[0] * 50;
		
		
		// The threshold is 100 * Level² + 100, so level 3 needs a score of 1000. Score is never
		// reduced on level up, so it is a running total.
		ScoreTillNextLevel = 10 * Level * (10*Level) + 100;	
		// Only one level is gained per GUI pass, and levels stop at 25.
		if(Score >= ScoreTillNextLevel && Level < 25)
		{	
			// Level up!
			GameObject levelUp = Instantiate(InGameText, Camera.main.WorldToViewportPoint(transform.position), Quaternion.identity) as GameObject;
			levelUp.GetComponent<GUIText>().text = "Level Up!";
			levelUp.GetComponent<GUIText>().fontSize = 100;
			
			Level ++;
			
			// Update upgrade count
			UpdateShipUpgrades();
		}
		
		expBarPercentage = Score / ScoreTillNextLevel;
		
		float aspectRatioWidth = 1920;
		float aspectRatioHeight = 1080;
		
		float scaleX = Screen.width / aspectRatioWidth;
		float scaleY = Screen.height / aspectRatioHeight;
		
		// All rects below are laid out on a fixed 1920 by 1080 canvas that this matrix scales to
		// the screen.
		GUI.matrix = Matrix4x4.TRS(new Vector3(0,0,0), Quaternion.identity, new Vector3(scaleX,scaleY,1));
		
		GUI.skin = GUIskin;
		if(!gameOver)
		{
			if(isPaused)
			{
				GUI.Label(new Rect(0,0, aspectRatioWidth,aspectRatioHeight), "Paused", GUIskin.FindStyle("Header"));
				if(GUI.Button(new Rect(aspectRatioWidth /2 - 400 , 195, 800, 200), "Resume", GUIskin.FindStyle("MenuButton")))
				{
					isPaused = false;
				}
			
				if(GUI.Button(new Rect(aspectRatioWidth /2 - 425 , 400, 850, 200), "Restart", GUIskin.FindStyle("MenuButton")))
				{
					// Saving then resetting keeps the attribute points and purchase order but
					// restarts Level and Score at 0.
					SaveStats();
					resetStats();
					
					Application.LoadLevel(Application.loadedLevel);
				}
				
				if(GUI.Button(new Rect(aspectRatioWidth /2 - 550 , 605, 1100, 200), "Main Menu", GUIskin.FindStyle("MenuButton")))
				{
					// Without resetStats, the next load of this scene resumes at the saved level
					// and score.
					SaveStats();
					Application.LoadLevel("Menu");
				}
			}
			else if(!attributePointsOpen)
			{
				GUI.BeginGroup(new Rect(ExpBarPos.x , ExpBarPos.y , ExpBarSize.x, ExpBarSize.y));
				GUI.DrawTexture(new Rect(0, 0, ExpBarSize.x, ExpBarSize.y), ExpBarBG);
				GUI.BeginGroup(new Rect(0, 0, ExpBarSize.x * expBarPercentage, ExpBarSize.y));
				GUI.DrawTexture(new Rect(0, 0, ExpBarSize.x, ExpBarSize.y), ExpBar);
				GUI.EndGroup();
				GUI.EndGroup();
				
				// Combo timing lives in OnGUI, which can run several times a frame, so the timer
				// advances on the one Repaint event of each frame.
				if(Event.current.type == EventType.Repaint)
				{
					timeSinceLastKill += Time.deltaTime;
				}
				// The combo ends once the time since the last kill reaches the combo window.
				if (timeSinceLastKill >= comboDuration)
				{
					currentCombo = 0;
				}
				
				// Time Effects/Upgrades
				// Bullet time, slow down for less hectic gameplay
				float timescale = 1;
				if(shipPoints[0] >= 3)
				{
					// A combo of 4 slows time to 0.8.
					timescale -= (currentCombo * 0.05f);
				}
				
				// Slow motion right after a kill
				if(timeSinceLastKill < 1.0f )
				{
					if(shipPoints[0] >= 6)
					{
						// Six row-0 upgrades halve the speed for one second after each kill, for
						// example from 0.8 to 0.4.
						timescale /= 2;
					}
				}
				
				if(timescale < 0.2f)
				{
					timescale = 0.2f;
				}
				
				// The pause and upgrade screens skip this branch, so this line is what lifts their
				// timeScale of 0 once play resumes.
				Time.timeScale = timescale;
				
				if(Level < 25)
				{
					GUI.Label(new Rect(ExpBarPos.x , ExpBarPos.y , ExpBarSize.x, ExpBarSize.y), "Lvl " + Level + " (" + Score + "/" + ScoreTillNextLevel + ")", GUIskin.FindStyle("HUDText"));
				}
				else
				{
					GUI.Label(new Rect(ExpBarPos.x , ExpBarPos.y , ExpBarSize.x, ExpBarSize.y), "Lvl " + Level + " (" + Score + ")", GUIskin.FindStyle("HUDText"));
				}
			
				if(GUI.Button(new Rect(aspectRatioWidth - 105 , 110, 100, 100), "||", GUIskin.FindStyle("ReloadButton")))
				{
					isPaused = true;
					Time.timeScale = 0;
				}
			
				if(GUI.Button(new Rect(aspectRatioWidth - 405, 5, 400, 100), "Upgrades", GUIskin.FindStyle("ReloadButton")))
				{
					attributePointsOpen = true;
					Time.timeScale = 0;
					
					UpdateShipUpgrades();
				}
			
			} // in game
			else
			{
				// UI
				if(AttributePoints < 24)
				{
					// Reset is offered only after at least one point has been spent.
					if(GUI.Button(new Rect(aspectRatioWidth - 225 , aspectRatioHeight - 105 , 220, 100), "Reset", GUIskin.FindStyle("ReloadButton")))
					{
						ResetAttributes();
					}
				}
				
				if(GUI.Button(new Rect(aspectRatioWidth / 2 - 175, aspectRatioHeight - 105, 350, 100), "Resume", GUIskin.FindStyle("ReloadButton")))
				{
					attributePointsOpen = false;
					UpdateShipUpgrades();
				}
				
				GUI.Label(new Rect(5, 5, aspectRatioWidth - 10, 100), "Points available: " + AttributePoints, GUIskin.FindStyle("CenteredLabel"));
				
				// Count total upgrade index
				int i = 0;
				// Every File (downwards link)
				for(int y = 0; y < 4; y++)
				{
					for(int x = 0; x < 6; x++)
					{
						// Upgrade can still be maxed
						if(x == currentInvestmentDownLines[y] && AttributePoints > 0)
						{
							// Unhighlighted
							if(GUI.Button(new Rect( x * (upgradeButtonSize.x + UpgradeButtonSeparation.x) + UpgradeButtonMargin.x  , y * (upgradeButtonSize.y + UpgradeButtonSeparation.y) + UpgradeButtonMargin.y, upgradeButtonSize.x, upgradeButtonSize.y), UpgradeDescriptions[i], GUIskin.FindStyle("UpgradeButton")))
							{
								// With all 24 points left, the first purchase fills slot 0, the
								// second fills slot 1, and so on.
								PointsSpendOrder[24 - AttributePoints] = i;
								currentInvestmentDownLines[y]++;
								AttributePoints --;
								
								UpdateShipUpgrades();
							}
						}
						else
						{
							// Check if spot has been unlocked
							for(int j = 0; j < PointsSpendOrder.Length; j++)
							{
								// A bought cell is drawn unlocked and labelled with its purchase
								// number, which is the slot + 1.
								if(PointsSpendOrder[j] == i)
								{
									if(GUI.Button(new Rect( x * (upgradeButtonSize.x + UpgradeButtonSeparation.x) + UpgradeButtonMargin.x  , y * (upgradeButtonSize.y + UpgradeButtonSeparation.y) + UpgradeButtonMargin.y, upgradeButtonSize.x, upgradeButtonSize.y), UpgradeDescriptions[i], GUIskin.FindStyle("UpgradeButtonUnlocked")))
									{
									}
									GUI.Label(new Rect( x * (upgradeButtonSize.x + UpgradeButtonSeparation.x) + UpgradeButtonMargin.x  , y * (upgradeButtonSize.y + UpgradeButtonSeparation.y) + UpgradeButtonMargin.y, upgradeButtonSize.x, upgradeButtonSize.y), "" + (j + 1), GUIskin.GetStyle("BottomRight"));
								}
							}
						}
					
						// Cells past the next buyable column in a row are drawn locked.
						if( x > currentInvestmentDownLines[y])
						{
							// Locked
							if(GUI.Button(new Rect(x * (upgradeButtonSize.x + UpgradeButtonSeparation.x) + UpgradeButtonMargin.x  , y * (upgradeButtonSize.y + UpgradeButtonSeparation.y) + UpgradeButtonMargin.y, upgradeButtonSize.x, upgradeButtonSize.y), UpgradeDescriptions[i], GUIskin.FindStyle("UpgradeButtonLocked")))
							{
							}
						}
						
						// The tick marks only purchases that UpdateShipUpgrades counted, so buys
						// beyond the current Level show no tick.
						if(shipPoints[y] >= x + 1)
						{
							// Tick overlayed over button
							GUI.DrawTexture(new Rect(x * (upgradeButtonSize.x + UpgradeButtonSeparation.x) + UpgradeButtonMargin.x  , y * (upgradeButtonSize.y + UpgradeButtonSeparation.y) + UpgradeButtonMargin.y, upgradeButtonSize.x, upgradeButtonSize.y), Tick);
						}
						
						// Keep track
						i ++ ;
					} // x
				} // y
				
		}//attributePointsOpen
		}
		else 
		{
			// Freezes the game behind the game-over screen.
			Time.timeScale = 0;
			GUI.Label(new Rect(0,0, aspectRatioWidth,aspectRatioHeight), "Game Over", GUIskin.FindStyle("Header"));
			
			if(GUI.Button(new Rect(aspectRatioWidth /2 - 300 , 400, 600, 200), "Retry", GUIskin.FindStyle("MenuButton")))
			{
				SaveStats();
				resetStats();
				
				Application.LoadLevel(Application.loadedLevel);
			}
			
			if(GUI.Button(new Rect(aspectRatioWidth /2 - 550 , 605, 1100, 200), "Main Menu", GUIskin.FindStyle("MenuButton")))
			{
				SaveStats();
				// Unlike the pause menu's Main Menu, this one also zeroes the saved level and
				// score.
				resetStats();
				Application.LoadLevel("Menu");
			}
		}
	}
	
	void SaveStats()
	{
		PlayerPrefs.SetInt("Level", Level);
		PlayerPrefs.SetFloat("Score", Score);
		PlayerPrefs.SetInt("AttributePoints", AttributePoints);
		for(int i = 0; i < PointsSpendOrder.Length; i++)
		{
			PlayerPrefs.SetInt("PointsSpendOrder" + i, PointsSpendOrder[i]);
		}
		
		for(int i = 0; i < currentInvestmentDownLines.Length; i++)
		{
			PlayerPrefs.SetInt("currentInvestmentDownLines" + i, currentInvestmentDownLines[i]);
		}
	}
	
	void resetStats()
	{
		// Stats
		PlayerPrefs.SetInt("Level", 0);
		PlayerPrefs.SetFloat("Score", 0);
	}
	
	void ResetAttributes()
	{
		// Writes the default values to PlayerPrefs, then reads them back into the fields below.
		PlayerPrefs.SetInt("AttributePoints", 24);
		for(int i = 0; i < PointsSpendOrder.Length; i++)
		{
			PlayerPrefs.SetInt("PointsSpendOrder" + i, -1);
		}
		
		for(int i = 0; i < currentInvestmentDownLines.Length; i++)
		{
			PlayerPrefs.SetInt("currentInvestmentDownLines" + i, 0);
		}
		
		AttributePoints = PlayerPrefs.GetInt("AttributePoints", 24);
		
		for(int i = 0; i < PointsSpendOrder.Length; i++)
		{
			PointsSpendOrder[i] = PlayerPrefs.GetInt("PointsSpendOrder" + i, -1);
		}
		
		for(int i = 0; i < currentInvestmentDownLines.Length; i++)
		{
			currentInvestmentDownLines[i] = PlayerPrefs.GetInt("currentInvestmentDownLines" + i, 0);
		}
	}
	
	void UpdateShipUpgrades()
	{
		for(int i = 0; i < shipPoints.Length;i++)
		{
			shipPoints[i] = 0;
		}
		
		// Count total upgrade index
		
		if(Level > 0)
		{
			// Only the first Level slots count, so at Level 2 only slots 0 and 1 apply. The index
			// i runs y * 6 + x, so a matching slot adds one to row y.
			for(int j = 0; j < Level; j++)
			{
				int i = 0;
				for(int y = 0; y < 4; y++)
				{
					for(int x = 0; x < 6; x++)
					{	
						// Guards against Level exceeding the 24 slots.
						if(j < 24)
						{
							if(PointsSpendOrder[j] == i)
							{
								shipPoints[y]++;//y = my progress of said upgrade (low progress first makes more sense in a ui)
							}
							i ++;
						}
					} // x
				} // y
			}
		}
	}
}
