/*
 * Holds the scene references for gameplay, such as audio sources, cameras, effects, UI labels and
 * panels, and weapon and monster arrays, so other scripts can reach them through one object. On
 * start it finds ARCamera, sets the music volume from musicVolume.y and the effect sources from
 * musicVolume.x, and shows the current gun icon. It updates the score label on request and saves
 * the game and weapons on quit. BringShow shows the add-on panel with a head badge chosen from
 * addOnNum.
 */
using UnityEngine;
using System.Collections;

public class GameRef : MonoBehaviour {
	
	public GameUI gu;
	public UIProgressBar bloodBar;
	public PackedSprite gunsicon;
	public SkinnedMeshRenderer shouleiSkin;
	public Animation shouleiAnim;
	public Camera uiCam;
	public Camera zoomCam;
	public PlayerCtrl pc;
	public AudioSource musicAs;
	public AudioSource btAs;
	public AudioSource bombBtAs;
	public AudioSource bloodBtAs;
	public AudioSource headShotAs;
	public AudioSource heartAs;
	public Transform arCamT;
	public AudioSource gunAs;
	public Transform[] damagePos;
	public SpawnCtrl sc;
	public Camera arCam;
	public Bomb[] bombEffect;
	public Bomb stoneEffect;
	public Transform shotBombT;
	public Transform[] bombT;
	public Bullet[] bulletEffect;
	
	
	public Bullet[] bulletEffect_Body;
	public Bullet[] bulletEffect_Head;
	
	public GameObject rpgEffect;
	public Animation muzzle;
	
	public Transform[] poisons;
	public Transform[] stones;
	
	public UIPanel shockCam;

	public SpriteText scoreLabel;
	public SpriteText coinLabel;
	public SpriteText bulletNum;
	public SpriteText clipNum;
	public Animation bloodScreen;
	
	public WeaponCtrl[] wc;
	
	public UIPanel pausePanel;
	public Animation raser;
	public Transform[] rasersT;
	
	public UIPanel itunePanel;
	public UIPanel addOnPanel;
	public SpriteText addOnSt;
	/// <summary>
	/// Read by BringShow to choose which head badge frame to show.
	/// </summary>
	public int addOnNum;
	
	public UIPanel nextLevelPanel;
	public SpriteText nextLevelST;
	public PackedSprite headPs;
	public UIPanel headPanel;
	Transform arCamera;
	/// <summary>
	/// Replays the gun icon 0.6 seconds after Init, using gu.wc.gunID as it is at that moment.
	/// </summary>
	IEnumerator YieldInit() {
		yield return new WaitForSeconds(0.6f);
		gunsicon.PlayAnim(gu.wc.gunID);
	}
	public MonsterBase[] m1;
	public MonsterBase[] m2;
	public MonsterBase[] m3;
	public MonsterBase[] m4;
	public MonsterBase[] m5;
	public MonsterBase[] m6;
	public MonsterBase[] m7;
	public MonsterBase[] m8;
	public MonsterBase[] m9;
	public MonsterBase[] m10;
	
	public GunBullets[] bullets;
	public Transform[] grenades;
	public Transform[] bombs;
	public Rigidbody gaizi;
	public float addSpeed = 1.5f;
	public Transform[] spawnPos;
	public Transform targetPos;
	
	
	// Use this for initialization
	void Start () {
		// Needs an object named ARCamera in the scene; Find returns null otherwise and reading
		// transform then throws.
		arCamera = GameObject.Find("ARCamera").transform;
		Init();
	}
	
	void Init() {
		musicAs.volume = GameSettings.musicVolume.y;
		musicAs.Play();
		// The x component of musicVolume drives these effect sources, while y drives the music.
		btAs.volume = GameSettings.musicVolume.x;
		bombBtAs.volume = GameSettings.musicVolume.x;
		bloodBtAs.volume = GameSettings.musicVolume.x;
		heartAs.volume = GameSettings.musicVolume.x;
		gunsicon.PlayAnim(gu.wc.gunID);
		StartCoroutine(YieldInit());
	}
	
	/// <summary>
	/// The label changes only when this is called, so callers invoke it after game_Score changes.
	/// </summary>
	public void SetScore() {
		scoreLabel.Text = GameSettings.game_Score.ToString();
	}
	
	/// <summary>
	/// Saves both game settings and weapons so progress made during play is kept when the
	/// application closes.
	/// </summary>
	void OnApplicationQuit() {
		GameSettings.SaveGame();
		StoreCtrl.SaveWeapons();
	}
	

	
	/// <summary>
	/// Must be started with StartCoroutine. addOnNum values 1, 2, 5, 10 and so on up to 50 map to
	/// headPs frames 0 to 11, so 15 plays frame 4. Any other value shows only addOnPanel. The
	/// method ends after a one-second wait.
	/// </summary>
	public IEnumerator BringShow() {
		addOnPanel.BringIn();
		switch (addOnNum) {
			case 1:
				headPs.PlayAnim(0);
				headPanel.BringIn();
				break;
			case 2:
				headPs.PlayAnim(1);
				headPanel.BringIn();
				break;
			case 5:
				headPs.PlayAnim(2);
				headPanel.BringIn();
				break;
			case 10:
				headPs.PlayAnim(3);
				headPanel.BringIn();
				break;
			case 15:
				headPs.PlayAnim(4);
				headPanel.BringIn();
				break;
			case 20:
				headPs.PlayAnim(5);
				headPanel.BringIn();
				break;
			case 25:
				headPs.PlayAnim(6);
				headPanel.BringIn();
				break;
			case 30:
				headPs.PlayAnim(7);
				headPanel.BringIn();
				break;
			case 35:
				headPs.PlayAnim(8);
				headPanel.BringIn();
				break;
			case 40:
				headPs.PlayAnim(9);
				headPanel.BringIn();
				break;
			case 45:
				headPs.PlayAnim(10);
				headPanel.BringIn();
				break;
			case 50:
				headPs.PlayAnim(11);
				headPanel.BringIn();
				break;
		}
		
		yield return new WaitForSeconds(1);
	}
}
