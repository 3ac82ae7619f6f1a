/*
 * Runs a level loop from Update. Each frame it stores level as a persisted high score, shows money
 * and enables weapon objects once money or level thresholds are passed. While level is above 0, it
 * instantiates prefabs every 100 frames until numz reaches the zombnum quota. When no
 * zombie2-tagged object has remained for over 4 accumulated seconds, it raises level and grows the
 * quota, zomhealth and hitpoints.
 */
using UnityEngine;
using UnityEngine.UI;

public class spawn : MonoBehaviour
{

	public GameObject zombie;
	public GameObject zombie2;
	public GameObject zombie3;
	public GameObject zombie4;
	public GameObject VRcam;
	public AudioSource levelup;
	public AudioSource background;
	public Text text1;
	public Text moneytext;
	
	public int zomhealth;
	public float zomspeed;
	public int hitpoints;
	public int level = 1;
	/// <summary>
	/// Cumulative spawn quota compared with numz, which is never reset. It is 4 at level 1, then 9,
	/// 14 and so on, so each level adds 5 spawn rounds.
	/// </summary>
	private int zombnum = 4;
	/// <summary>
	/// Set to 2 after a spawn round above level 4, so the extra zombie3 appears only in the first
	/// round. It goes back to 1 once the quota is met.
	/// </summary>
	private int x1;
	private int count;
	private int numz;
	public GameObject pistol;
	public GameObject MGun;
	public GameObject smg;
	public GameObject shotty;
	public GameObject nukk;
	public GameObject akimbo;
	public int money = 100;
	public int bosshitpoints = 1500;

	/// <summary>
	/// Seconds accumulated while no zombie2-tagged object exists; reset only on level-up.
	/// </summary>
	private float t3;
	private Animation sg;
	public int score;
	public int highScore;
	private string highScoreKey = "HighScore";
	public string leveltext;
	void Start ()
	{
		highScore = PlayerPrefs.GetInt(highScoreKey, 0);
		x1 = 1;
		money = 100;
		hitpoints=20;
		level = 0;
		pistol.active = false;
	}

	// Update is called once per frame
	void Update ()
	{
		score = level;
		print ("score " + score + "level " + level + "highscore " +highScore);
		// score equals level, so the stored high score is the highest level reached. Save writes
		// it out at once.
		if (score > highScore) {
			print ("HIGHSCORE");
			highScore = score;
			PlayerPrefs.SetInt(highScoreKey, score);		
			PlayerPrefs.Save ();

			GameObject.Find ("scoretext").GetComponent<TextMesh> ().text = "High Score: Level " + highScore;
		}
		moneytext.text = "$" + money.ToString();
		if (money > 2000) {
			smg.active = true;
		}
		if (money > 5000) {
			shotty.active = true;
		}
		if (money > 100) {
			print("CHANGE WEAPON");
			
			
		}
		if (GameObject.FindGameObjectWithTag ("zombie") == null) {
			print ("zombie is null");
		}
		if (GameObject.FindGameObjectWithTag ("zombie2") == null) {
			print ("zombie2 is null");
		}
		// Frame counter that paces spawns. It is reset only when a round spawns, so once the quota
		// is met it keeps growing and the level-up check runs every frame.
		count++;
		if (count >= 100 && level > 0) {
						if (numz < zombnum) {
								numz++;
				float x3 = VRcam.transform.position.x;
				float y3 = VRcam.transform.position.y;
				float z3 = VRcam.transform.position.z;
								count = 0;
								print (numz);
								if (level == 1 || level==2) {
										background.Play ();		
								}
				// The integer Random.Range excludes its maximum, so x is 39 to 45 and z is 0 to
				// 34.
				GameObject startCube2 = Instantiate<GameObject> (zombie2, new Vector3 (UnityEngine.Random.Range (39, 46), 0, UnityEngine.Random.Range (0, 35)), new Quaternion (0, 0, 0, 0));
				if (level == 2) {
					akimbo.active=true;
				}
				if (level == 3) {
					GameObject startCube = Instantiate<GameObject> (zombie3, new Vector3 (12.3f, 0, -13), new Quaternion (0, 0, 0, 0));
					// Level 3 spawns a single round by jumping numz to the quota.
					numz = zombnum;
				}

				if (level > 3) {
					GameObject startCube = Instantiate<GameObject> (zombie, new Vector3 (UnityEngine.Random.Range (33, -10), 0, UnityEngine.Random.Range (-33, -12)), new Quaternion (0, 0, 0, 0));
					 startCube2 = Instantiate<GameObject> (zombie2, new Vector3 (UnityEngine.Random.Range (39, 46), 0, UnityEngine.Random.Range (0, 35)), new Quaternion (0, 0, 0, 0));
				}
				if (level > 4 ) {
					GameObject startCube4 = Instantiate<GameObject> (zombie4, new Vector3 ( -28, 1, UnityEngine.Random.Range (10, 30)), new Quaternion (0, 0, 0, 0));
					MGun.active = true;
					if (x1 == 1) {
						print ("x1 == " + x1);
						GameObject startCube3 = Instantiate<GameObject> (zombie3, new Vector3 ( -28, 1, UnityEngine.Random.Range (10, 30)), new Quaternion (0, 0, 0, 0));
					}
					x1=2;
				}
				if (level == 6) {
					nukk.active = true;
					money=money+500;
					GameObject startCube3 = Instantiate<GameObject> (zombie3, new Vector3 ( 12.3f, 0, -13), new Quaternion (0, 0, 0, 0));
				}
			}
						if (numz == zombnum) {
				x1=1;
								DestroyImmediate (GameObject.Find ("WARZ7(Clone)"));
			DestroyImmediate (GameObject.Find ("MENU2(Clone)"));
								print ("All Zombies Spawned for Level " + level + " zombie? "+GameObject.FindGameObjectWithTag("zombie2"));
								if (GameObject.FindGameObjectWithTag ("zombie2") == null) {

										t3 += Time.deltaTime;
										if (t3 > 4f) {
				levelup.Play();
												level++;
				leveltext = level.ToString ();
				text1.text = leveltext;
				text1.text = leveltext;
												print ("level up and spawn zombies numz "+numz+ "  zombnum "+zombnum);
												// Example: leaving level 1 with numz at 4, zombnum
												// becomes 9, so five more rounds spawn at level 2.
												zombnum = zombnum + 5;
												zomhealth = zomhealth + 50;
												zomspeed = 1.2f;
												hitpoints = 50 * level;
												print("zombnum "+zombnum);
												t3 = 0;

										}
								}
						}
				}
	}
}
