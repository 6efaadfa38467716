using UnityEngine;

/// <summary>
/// Lazy singleton holding the state the scenes hand on to each other; the saved progress is kept
/// in PlayerPrefs.
/// </summary>
public class GameManager {

	private GameManager(){

	}

	private static GameManager instance;

	public static GameManager Instance{
		get {
			if (instance == null) {
				instance = new GameManager ();

			}
			return instance;
		}
	}

	public int characterID;
	public bool isBrain;
	public bool isTonsils;
	public bool isKidney;
	public int StageSelected;
	public int FoamCollided;
	public int ToolCounter;
	public int stichesCount;

	public int SaveplayerPrefs{
		get { return PlayerPrefs.GetInt ("SaveplayerPrefs"); }
		set { PlayerPrefs.SetInt ("SaveplayerPrefs", value); }
	}
}
