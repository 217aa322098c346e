/*
 * Reads touch input and drives the current weapon: each frame it casts the touch points through
 * gr.uiCam, fires while a touch holds a collider named ShootBt, and moves four crosshair pieces in
 * gr.rasersT that spread while firing and contract otherwise. A shot uses the aim ray that Update
 * rebuilds from cam's forward axis each frame. Hits are sorted by tag, layer or collider name and
 * reported with SendMessage. Tracers, rockets and grenades come from pools in gr, and the first
 * inactive entry is reused each time. Ammo is read from wc.bulletAndClips, whose x is the
 * magazine, and an empty magazine starts Bulletbt_Click. Button handlers cover gun swaps, pausing,
 * scene loads and healing.
 */
using UnityEngine;
using System.Collections;
public class GameUI : MonoBehaviour {
	public GameRef gr;  //引用gr
	public PlayerCtrl pc; //角色控制器
	public GameObject[] guns; 
	public Camera cam; //游戏主摄像机
	public GameObject buttle;  //子弹组
	public Transform shootT; 
	public GameObject muzzle; //枪火
	public Transform muzzleT; //枪火的位置
	public PackedSprite [] bloodSpots; //血点数组
	public PackedSprite [] poisonSpots;  //毒点数组
	public GameObject allBlood;
	public GameObject allPoison;
	[HideInInspector]
	public WeaponCtrl wc;  //武器控制器
	private GameObject gun; //枪身资源
	//开镜射线变量
	private Ray aray; //射线
	private  RaycastHit ahit; //射线逻辑
	private RaycastHit[] hits, hitall; //射线逻辑组 
		
	private Ray camRay2;
	private RaycastHit camHit2;
	private RaycastHit[] hitall2;
	private Ray camRay;
	private RaycastHit camHit;
	/// <summary>
	/// Time of the last shot; a new shot needs Time.time past lastTime + wc.shootGap, and every
	/// touch shares this one value.
	/// </summary>
	private float lastTime;
	/// <summary>
	/// Crosshair offset is raserMax * rasergap, clamped to 10..raserMax; rasergap moves by addpos
	/// per frame, so from 0.15 the offset starts at 10.5 and grows 1.4 units a frame while firing.
	/// </summary>
	private float raserMax = 70;
	private float raserpartpos;
	private float rasergap = 0.15f;
	private float addpos = 0.02f;
	private bool openTouch;
	/// <summary>
	/// Set while a touch holds ShootBt and cleared when that touch ends over it; while set, the
	/// crosshair does not contract.
	/// </summary>
	private bool isShot;//判定按键按下
	private bool isShoot;//判定按键按下
	/// <summary>
	/// True for the whole of SpecialGunAddBullet, and SingleShot refuses to fire while it is set.
	/// </summary>
	private bool addOn; //开关换枪转换过程
	private bool iszoom; //开关开镜效果
	void Awake()
	{
		gun = guns[0];
		// Blood and poison overlays start hidden.
		allBlood.SetActiveRecursively(false);
		allPoison.SetActiveRecursively(false);
		
		openTouch = true;
	}
	void Update()
	{
		// Auto-reload: once the magazine is empty and Single_Shot has finished, play sound 2 and
		// try a reload. Bulletbt_Click ignores the call while Reload plays, so running this every
		// frame is harmless.
		if (wc.bulletAndClips.x <= 0 && !wc.gunAnim.IsPlaying("Single_Shot"))
		{
			wc.PlayAs(2);
			Bulletbt_Click();
		}
		
		if(!openTouch)
		{
			// Example: rasergap 1.01 gives 70.7, clamped to 70; 0.13 gives 9.1, raised to 10.
			// rasergap itself is never clamped, it just stops moving once the offset sits at a
			// bound.
			raserpartpos = raserMax* rasergap;
			if(raserpartpos > raserMax)
			{
				raserpartpos = raserMax;
			}
			if(raserpartpos < 10)
			{
				raserpartpos = 10;
			}
			// The four pieces are pushed up, down, left and right by the same offset.
			gr.rasersT[0].localPosition = new Vector3(0,raserpartpos,0);
			gr.rasersT[1].localPosition = new Vector3(0,-raserpartpos,0);
			gr.rasersT[2].localPosition = new Vector3(-raserpartpos,0,0);
			gr.rasersT[3].localPosition = new Vector3(raserpartpos,0,0);
			
			// In this branch any touch while isShot is set widens the crosshair; otherwise it
			// contracts.
			if(Input.touchCount>0 && isShot)
			{
				if(raserpartpos<raserMax)
				{
				rasergap+= addpos;
				}
			}
			else
			{
				if(raserpartpos>10)
				{
				rasergap-= addpos;
				}
			}
			// SingleShot reads aray, so it is rebuilt here before any shot in the same frame.
			aray = new Ray(cam.transform.position, cam.transform.forward);  //枪的射线
			Debug.DrawRay(cam.transform.position, cam.transform.forward);
			if (Input.touchCount > 0 )
			{
				camRay = gr.uiCam.ScreenPointToRay(Input.GetTouch(0).position);
				if (Physics.Raycast(camRay, out camHit, 5000))
				{
					// Colliders on layer 19 under the touch are switched off.
					if(camHit.collider.gameObject.layer == 19)
					{
						camHit.collider.active = false;
					}
				if (camHit.collider.name == "ShootBt")
				{
					if (Input.GetTouch(0).phase != TouchPhase.Ended)
					{
						if (Time.time > lastTime + wc.shootGap)
						{
							SingleShot();
							lastTime = Time.time;
						}
						}
					}
				}
			}
		}
		else
		{
			raserpartpos = raserMax* rasergap;
			if(raserpartpos > raserMax)
			{
				raserpartpos = raserMax;
			}
			if(raserpartpos < 10)
			{
				raserpartpos = 10;
			}
			gr.rasersT[0].localPosition = new Vector3(0,raserpartpos,0);
			gr.rasersT[1].localPosition = new Vector3(0,-raserpartpos,0);
			gr.rasersT[2].localPosition = new Vector3(-raserpartpos,0,0);
			gr.rasersT[3].localPosition = new Vector3(raserpartpos,0,0);
			
			// Contract when not firing; widening in this branch happens inside the ShootBt checks
			// below.
			if(!isShot || Input.touchCount == 0)
			{
				if(raserpartpos>10)
				{
				rasergap-= addpos;
				}
			}
			
			
			
			aray = new Ray(cam.transform.position, cam.transform.forward);  //枪的射线
			Debug.DrawRay(cam.transform.position, cam.transform.forward);
			//大蓝射击键被单触或多触点
			if(Input.touchCount == 1)
			{
				camRay = gr.uiCam.ScreenPointToRay(Input.GetTouch(0).position);
				// Every collider along the touch ray is checked, but only when the single
				// 5000-unit Raycast also hits something.
				hitall = Physics.RaycastAll(camRay);
				
				if (Physics.Raycast(camRay, out camHit, 5000))
				{
					foreach (RaycastHit hit in hitall)
					{
						if(hit.collider.gameObject.layer == 19)
						{
							hit.collider.active = false;
						}
						if (hit.collider.name == "ShootBt")
						{
							if (Input.GetTouch(0).phase != TouchPhase.Ended)
							{
								// Holding ShootBt sets isShot, widens the crosshair and fires once
								// shootGap has passed.
								isShot = true;
								
								if(raserpartpos<raserMax)
								{
								rasergap+= addpos;
								}
								if (Time.time > lastTime + wc.shootGap)
								{
									SingleShot();
									lastTime = Time.time;
								}
							}
							if (hit.collider.name == "ShootBt")
							{
								if(Input.GetTouch(0).phase == TouchPhase.Ended)
								{
									isShot = false;
								}
							}
							
						}
						
					}
					
				}
				
			}
			else if(Input.touchCount == 2)
			{
				// With two touches each finger is tested the same way, so either can hold ShootBt;
				// two fingers on it widen the crosshair twice per frame, and a shot by either
				// resets the shared lastTime.
				camRay = gr.uiCam.ScreenPointToRay(Input.GetTouch(0).position);
				hitall = Physics.RaycastAll(camRay);
				
				
				
				
				if (Physics.Raycast(camRay, out camHit, 5000))
				{
					foreach (RaycastHit hit in hitall)
					{
						if(hit.collider.gameObject.layer == 19)
						{
							hit.collider.active = false;
						}
						if (hit.collider.name == "ShootBt")
						{
							if (Input.GetTouch(0).phase != TouchPhase.Ended)
							{
								isShot = true;
								
								
								if(raserpartpos<raserMax)
								{
								rasergap+= addpos;
								}
								
								
								if (Time.time > lastTime + wc.shootGap)
								{
									SingleShot();
									lastTime = Time.time;
								}
							}
							if (hit.collider.name == "ShootBt")
							{
								if(Input.GetTouch(0).phase == TouchPhase.Ended)
								{
									isShot = false;
								}
							}
							
						}
						
					}
					
				}
				
				camRay2 = gr.uiCam.ScreenPointToRay(Input.GetTouch(1).position);
				hitall2 = Physics.RaycastAll(camRay2);
				
				
				
				
				if (Physics.Raycast(camRay2, out camHit2, 5000))
				{
					foreach (RaycastHit hit in hitall2)
					{
						if(hit.collider.gameObject.layer == 19)
						{
							hit.collider.active = false;
						}
						if (hit.collider.name == "ShootBt")
						{
							if (Input.GetTouch(1).phase != TouchPhase.Ended)
							{
								
								isShot = true;
								
								
								if(raserpartpos<raserMax)
								{
								rasergap+= addpos;
								}
								
								
								if (Time.time > lastTime + wc.shootGap)
								{
									SingleShot();
									lastTime = Time.time;
								}
							}
							if (hit.collider.name == "ShootBt")
							{
								if(Input.GetTouch(1).phase == TouchPhase.Ended)
								{
									isShot = false;
								}
							}
							
						}
						
					}
					
				}
				
			}
			//大蓝射击键被单触或多触点
			
		}
	}
	
	public  void Shootbt_Click2()
	{
	}
	
	/// <summary>
	/// Fires one round if the magazine has rounds, Reload is not playing and addOn is clear; with
	/// an empty magazine it starts a reload instead. Guns 5 and 9 launch a pooled rocket, gun 8
	/// hits everything along the aim ray, and the rest use one raycast plus a tracer.
	/// </summary>
	void SingleShot()
	{
		//如果子弹数量大于0
		if (wc.bulletAndClips.x > 0 && !wc.gunAnim.IsPlaying("Reload") && !addOn  )
		{
			//枪发射特效
			if (wc.gunID != 5 && wc.gunID != 8 && wc.gunID != 9)
			{
				muzzleT.position = wc.shootT.position;
				gr.muzzle.Play("Muzzle");
				if (wc.ass.isPlaying)
				{
					wc.ass.Stop();
				}
				// The firing sound is skipped while gr.raser plays raserShotOn.
				if(!gr.raser.IsPlaying("raserShotOn"))
				{
					wc.PlayAs(0);
				}
				// Checks run in order: monster tag, layer 22, Ground, Head, then a Stone-tagged
				// ThrowObject; the first match wins, so a Head collider tagged monster takes the
				// monster branch.
				if (Physics.Raycast(aray, out ahit, 10000))  //射线检测
				{
					if (ahit.collider.tag == "monster")  //射线碰撞体为怪物类型
					{																	//击中怪物
						// If every pooled effect is active no effect appears, but the damage
						// message below is still sent.
						foreach (Bullet bullet in gr.bulletEffect_Body)
						{
							if (!bullet.child.active)
							{
								bullet.Init(ahit.point);
								break;
							}
						}
						//碰撞体应用攻击力并攻击
						ahit.collider.SendMessage("Attacked", wc.attackForce, SendMessageOptions.DontRequireReceiver);
					}
					else if(ahit.collider.gameObject.layer == 22)//层 窗
					{
						ahit.collider.SendMessage("PlayBomb", SendMessageOptions.DontRequireReceiver);
						StartCoroutine(ShakeCam());
						//碰撞对象引起爆炸
					}
					else if (ahit.collider.name == "Ground") //击中地面 抖子弹1
					{
						foreach (Bullet bullet in gr.bulletEffect)
						{
							if (!bullet.child.active)
							{
								// Ground effects appear one unit above the hit point.
								bullet.Init(new Vector3(ahit.point.x, ahit.point.y + 1, ahit.point.z));
								break;
							}
						}
					}
					else if(ahit.collider.name == "Head")//击中头
					{
						ahit.collider.SendMessage("HeadShot", wc.attackForce, SendMessageOptions.DontRequireReceiver);
						foreach (Bullet bullet in gr.bulletEffect_Head)
						{
							if (!bullet.child.active)
							{
								bullet.Init(ahit.point);
								break;
							}
						}
					}
					else if(ahit.collider.name == "ThrowObject" &&  ahit.collider.tag == "Stone")
					{
						ahit.collider.SendMessage("Killed", SendMessageOptions.DontRequireReceiver);
					}
				}
				// The round is spent whether or not the ray hit anything.
				wc.BulletAndClips = new Vector2(wc.bulletAndClips.x - 1, wc.bulletAndClips.y);
				wc.gunAnim.Play("Single_Shot");
			}
			else if(wc.gunID == 5 || wc.gunID == 9)
			{
				if(wc.ass.isPlaying)
				{
					wc.ass.Stop();
				}
				wc.PlayAs(0);//枪射击音效
				StartCoroutine(ShotRPG());
				wc.BulletAndClips = new Vector2(wc.bulletAndClips.x - 1, wc.bulletAndClips.y);
				wc.gunAnim.Play("Single_Shot");
				
			}			
			
			else if(wc.gunID == 8)
			{
				if(wc.ass.isPlaying)
				{
					wc.ass.Stop();
				}
				wc.PlayAs(0);//枪射击音效
				
				
				// tr ends as the position of the last monster in the hit list, or Vector3.zero if
				// none.
				Vector3 tr = Vector3.zero;
				
				// RaycastAll has no length limit and passes through everything, so one shot can
				// damage several monsters.
				hits = Physics.RaycastAll(aray);//射线集合
				foreach (RaycastHit hit in hits)
				{
					if(hit.collider.name == "Head")
					{
						hit.collider.SendMessage("HeadShot", wc.attackForce);
						foreach (Bullet bullet in gr.bulletEffect_Head)
						{
							if (!bullet.child.active)
							{
								bullet.Init(hit.point);
								break;
							}
					}
					}
					else if (hit.collider.tag == "monster")
					{
						hit.collider.SendMessage("Attacked", wc.attackForce, SendMessageOptions.DontRequireReceiver);
						tr = hit.transform.position;
					}
					else if(hit.collider.gameObject.layer == 22)//层 窗
					{
						hit.collider.SendMessage("PlayBomb", SendMessageOptions.DontRequireReceiver);
						//碰撞对象引起爆炸
					}
				}
				wc.BulletAndClips = new Vector2(wc.bulletAndClips.x - 1, wc.bulletAndClips.y);
				wc.gunAnim.Play("Single_Shot");
				
				StartCoroutine(ShotBLT(tr));
				
			}
			// ahit is a field; on a miss its collider is null and the tracer is given 10000
			// instead of the muzzle-to-hit distance.
			if(ahit.collider != null && wc.gunID != 5 && wc.gunID != 8 && wc.gunID != 9)
			{
				ShotBullet(Vector3.Distance(ahit.point, wc.shootT.position));
			}
			else if(wc.gunID != 5 && wc.gunID != 8 && wc.gunID != 9)
			{
				ShotBullet(10000);
			}
			
		}
		else if(wc.bulletAndClips.x <= 0)
		{
			wc.PlayAs(2);
			 Bulletbt_Click();
		}
	}
	
	/// <summary>
	/// After 0.3 s the field of view drops by 3 and returns twice, 0.05 s apart, ending where it
	/// began.
	/// </summary>
	public IEnumerator ShakeCam()
	{
		yield return new WaitForSeconds(0.3f);
		gr.arCam.fieldOfView -= 3;
		yield return new WaitForSeconds(0.05f);
		gr.arCam.fieldOfView += 3;
		yield return new WaitForSeconds(0.05f);
		gr.arCam.fieldOfView -= 3;
		yield return new WaitForSeconds(0.05f);
		gr.arCam.fieldOfView += 3;
	}



		void Bulletbt_Click()
		{
				// A full magazine (x equal to originalBulletAndClips.x) is left alone.
				// wc.ReloadBullets runs at once, before the animation and sound coroutines finish.
				if (!wc.gunAnim.IsPlaying("Reload")&& wc.bulletAndClips.x != wc.originalBulletAndClips.x)
				{
					wc.PlayAs(1);
					//播放单个音效
					StartCoroutine(BulletPlay("bullet"));
					// Guns 5 to 9 hide and show instead of playing Reload.
					if (wc.gunID != 5 && wc.gunID != 6 && wc.gunID != 7 && wc.gunID !=8 && wc.gunID != 9)
					{
						wc.gunAnim.Play("Reload");
					}
					else
					{
						//加装子弹动画
						StartCoroutine(SpecialGunAddBullet());
					}
				

					wc.ReloadBullets();
				}
		}

		/// <summary>
		/// Times sounds against clip lengths; e.g. gun 0 with a 2 s Reload clip plays sound 1 at
		/// 0.95 s and sound 4 one second later. Other gun ids get nothing here, and "show" only
		/// affects gun 0.
		/// </summary>
		IEnumerator BulletPlay(string mt)
		{
			if (mt == "bullet")
			{
				if (wc.gunID == 0)
				{
					yield return new WaitForSeconds(wc.gunAnim["Reload"].length * 0.475f);
					wc.PlayAs(1);
					yield return new WaitForSeconds(1);
					wc.PlayAs(4);
				}
				if (wc.gunID == 2)
				{
					yield return new WaitForSeconds(wc.gunAnim["Reload"].length * 0.45f);
					wc.PlayAs(1);
					yield return new WaitForSeconds(0.8f);
					wc.PlayAs(4);
				}
				if (wc.gunID == 3)
				{
					yield return new WaitForSeconds(wc.gunAnim["Reload"].length * 0.7f);
					wc.PlayAs(1);
				}
				if (wc.gunID == 4)
				{
					yield return new WaitForSeconds(wc.gunAnim["Reload"].length * 0.7f);
					wc.PlayAs(1);
				}
			}
			else if (mt == "show")
			{
				if (wc.gunID == 0)
				{
					yield return new WaitForSeconds(wc.gunAnim["Show"].length * 0.475f);
					wc.PlayAs(4);
				}
			}
		}
		IEnumerator SpecialGunAddBullet()
		{
			addOn = true;
			wc.gunAnim.Play("Hide");
			yield return new WaitForSeconds(wc.gunAnim["Hide"].length);
			wc.gunAnim.Play("Show");
			yield return new WaitForSeconds(wc.gunAnim["Show"].length);
			addOn = false;
		}

	/// <summary>
	/// Buttons that leave the scene set Time.timeScale to 1 first, because the scale carries into
	/// the next scene and would keep it paused.
	/// </summary>
	public void GameUIs (string name)
	{
		switch (name)
		{
			case "PauseBt":
				// A scale of 0 means paused, so the button toggles.
				if (Time.timeScale == 0)
				{
					Time.timeScale = 1;
					gr.pausePanel.Dismiss();
				}
				else
				{
					Time.timeScale = 0;
					gr.pausePanel.BringIn();
				}
				break;
			case "BackBt":
				Time.timeScale = 1;
		 		gr.pausePanel.Dismiss();
				break;
			case "MainMenuBt":
				ShowUp();
 				Time.timeScale = 1;
				Application.LoadLevel("MainMenu");
				
				break;
				
			case "StoreBt":
				ShowDown();
				Time.timeScale = 1;
				SaveAll();
				Application.LoadLevel("Store");
				
				break; 
			case "restartBt":
				ShowDown();
				Time.timeScale = 1;
				Application.LoadLevel(Application.loadedLevel);
				
				break;
		}

	}

	/// <summary>
	/// EquipGunsID holds two indices into gr.wc, -1 for an empty slot. The active gun is hidden,
	/// the other shown, and wc and gun follow it. With either slot empty nothing swaps, yet the
	/// sound, SetUI and gun-5 init below still run on the current wc.
	/// </summary>
	public void Changebt_Click()
	{
		// Cancels any SingleShot scheduled with Invoke.
		CancelInvoke("SingleShot");
		if (GameSettings.EquipGunsID.x != -1 && gr.wc[(int)GameSettings.EquipGunsID.x].thisGun.active &&
GameSettings.EquipGunsID.y != -1)
		{
			gr.gunsicon.PlayAnim((int)GameSettings.EquipGunsID.y);
			gr.wc[(int)GameSettings.EquipGunsID.x].thisGun.SetActiveRecursively(false);
			gr.wc[(int)GameSettings.EquipGunsID.y].thisGun.SetActiveRecursively(true);
			gun = gr.wc[(int)GameSettings.EquipGunsID.y].thisGun;
			wc = gr.wc[(int)GameSettings.EquipGunsID.y];
			wc.gunAnim.Play("Show");


		}
		else if (GameSettings.EquipGunsID.y != -1 && gr.wc[(int)GameSettings.EquipGunsID.y].thisGun.active &&
GameSettings.EquipGunsID.x != -1)
		{
			gr.gunsicon.PlayAnim((int)GameSettings.EquipGunsID.x);
			gr.wc[(int)GameSettings.EquipGunsID.y].thisGun.SetActiveRecursively(false);
			gr.wc[(int)GameSettings.EquipGunsID.x].thisGun.SetActiveRecursively(true);
			gun = gr.wc[(int)GameSettings.EquipGunsID.x].thisGun;
			wc = gr.wc[(int)GameSettings.EquipGunsID.x];
			wc.gunAnim.Play("Show");
		}


			StartCoroutine(BulletPlay("show"));

		wc.SetUI();
		if(wc.gunID == 5)
		{
			gr.rpgEffect.SendMessage("Init", SendMessageOptions.DontRequireReceiver);
		}
	}

	public void Granadebt_Click()
	{
		// The grenade is counted before the throw; ShotBomb hands it back if none is free.
		if (GameSettings.bombNum > 0)
		{
			GameSettings.bombNum--;
			StartCoroutine(ShotBomb());
		}
	}

	public void Bloodbt_Click()
	{
		if (GameSettings.propsNum > 0)
		{
			gr.heartAs.Stop();
			GameSettings.propsNum--;


			// Heals 50, capped at 100: 70 becomes 100; the bar takes life as a 0 to 1 fraction.
			GameSettings.game_Life += 50;
			if (GameSettings.game_Life > 100)
			{
				GameSettings.game_Life = 100;
			}
			gr.bloodBar.Value = GameSettings.game_Life / 100f;
		}
	}
	
	
	/// <summary>
	/// Hides the gun and plays the throw, releases a pooled grenade halfway through the clip, and
	/// shows the gun at its end.
	/// </summary>
	IEnumerator ShotBomb()
	{
		wc.gunAnim.Play("Hide");
		gr.shouleiSkin.enabled = true;
		gr.shouleiAnim.Play();
		yield return new WaitForSeconds(gr.shouleiAnim["shoulei"].length/2);
		Transform ts = null;
		foreach (Transform bomb in gr.grenades)
		{
			if (!bomb.gameObject.active)
			{
				ts = bomb;
				break;
			}
		}
		// When every grenade is still active none leaves, and the grenade counted for this throw
		// is given back; the gun comes back either way.
		if (ts == null)
		{
			GameSettings.bombNum++;
		}
		else
		{
			ts.rotation = gr.shotBombT.rotation;
			ts.position = gr.shotBombT.position;
			ts.gameObject.SetActiveRecursively(true);
			// Physics is enabled before the push of 5000 along shotBombT's forward axis.
			ts.rigidbody.isKinematic = false;
			ts.rigidbody.AddForce(gr.shotBombT.forward * 5000);
		}
		yield return new WaitForSeconds(gr.shouleiAnim["shoulei"].length/2);
		gr.shouleiSkin.enabled = false;
		wc.gunAnim.Play("Show");
	}
	
	/// <summary>
	/// Takes the first inactive rocket in gr.bombs, starts it at wc.shootT0 and pushes it with
	/// force 12000.
	/// </summary>
	IEnumerator ShotRPG()
	{
		print("RPG");
		Transform ts = null;
		foreach (Transform bomb in gr.bombs)
		{
			if (!bomb.gameObject.active)
			{
				ts = bomb;
				break;
			}
		}
		// When every rocket is still out none is fired, and the round counted for it is given back.
		if (ts == null)
		{
			wc.BulletAndClips = new Vector2(wc.bulletAndClips.x + 1, wc.bulletAndClips.y);
			yield break;
		}
		ts.position = wc.shootT0.position;
		ts.gameObject.SetActiveRecursively(true);
		ts.rigidbody.isKinematic = false;
		Vector3 dir = Vector3.zero;
		if(wc.gunID == 5)
		{
			gr.rpgEffect.SetActiveRecursively(true);
			// The direction is not normalised, so the force scales with its length; rpgEffect
			// stays on for 0.45 s.
			dir = -wc.shootT.right + new Vector3(0,0.105f,0);	        		
		ts.rigidbody.AddForce(dir * 12000);
		}
		
		else if(wc.gunID == 9)
		{
			dir =  gr.arCamT.forward;	        		
		ts.rigidbody.AddForce(dir * 12000);
		}
		
		yield return new WaitForSeconds(0.45f);
		if(wc.gunID == 5)
		{
			gr.rpgEffect.SetActiveRecursively(false);
		}
		yield return new WaitForSeconds(1);
		
	}
	/// <summary>
	/// Places the first inactive GunBullets at the muzzle with gr.arCamT's rotation, sets gun id
	/// and dist, then activates it; if all are active no tracer appears.
	/// </summary>
	public void ShotBullet(float dist)
	{
		foreach(GunBullets bu in gr.bullets)
		{
			if(!bu.gameObject.active)
			{
				bu.tr.position = wc.shootT.position;
				bu.tr.rotation = gr.arCamT.rotation; 
				
			
				
				
				bu.Init(wc.gunID);
				
				
				bu.dist = dist;
				bu.gameObject.SetActiveRecursively(true);
				break;
			}
		}
	}
	
	/// <summary>
	/// Unlike ShotBullet this sets no gun id or distance, and pos is not read.
	/// </summary>
	IEnumerator ShotBLT(Vector3 pos)
	{
			foreach(GunBullets bu in gr.bullets)
			{
				if(!bu.gameObject.active)
				{
					bu.gameObject.SetActiveRecursively(true);
				bu.tr.position = wc.shootT.position;
				bu.tr.rotation = gr.arCamT.rotation; 
					break;
				}
			}
		yield return new WaitForSeconds(0.1f);
	}
	
		/// <summary>
		/// Takes the first live monster within 100 units of the aim line, removes it from gr.sc,
		/// shows wc.shootT for 0.1 s, then calls KilledByBTL with twice its blood value.
		/// </summary>
		IEnumerator ShotBLT_Old()
	{
		MonsterCtrl mc0 = new MonsterCtrl();
		foreach (MonsterCtrl mc in gr.sc.monsters)
		{
			if (DistanceToLine(aray, mc.thisT.position) < 100 && !mc.isDead && mc.bloodValue > 0)
			{
				wc.dbc.endT = mc.thisT;
				mc0 = mc;
				gr.sc.RemoveMonster(mc0);
				wc.shootT.position = wc.shootT0.position;
				wc.shootT.gameObject.SetActiveRecursively(true);
				
				yield return new WaitForSeconds(0.1f);
				wc.shootT.gameObject.SetActiveRecursively(false);
				mc0.KilledByBTL(mc0.bloodValue * 2);
				break;
			}
		}
	}
	
	
	
	
	
	
	
	//计算射线与point间的距离     
    public float DistanceToLine(Ray ray, Vector3 point)
    {
        // Cross product length equals the distance to the ray's line since Ray keeps its direction
        // unit length; origin 0, direction (0,0,1), point (3,0,10) gives 3. Points behind the
        // origin count too.
        return Vector3.Cross(ray.direction, point - ray.origin).magnitude;
    }
	
	public void shootbt_MouseOut()
	{
		if (muzzle.active)
		{
			muzzle.SetActiveRecursively(false);
		}

	}

	public void button1_Click()
	{
		ShowDown();
		Application.LoadLevel(Application.loadedLevel);
	}
	/// <summary>
	/// DeleteAllKeys runs before SaveGame.
	/// </summary>
	public void SaveAll()
	{
		GameSettings.DeleteAllKeys();
		GameSettings.SaveGame();
	}
	
	#region 广告位置
	/// <summary>
	/// Calls setAdViewBottom on the current Android activity through JNI; the using blocks release
	/// the Java references.
	/// </summary>
	void ShowDown()
	{
		Debug.Log("JiFei");
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				jo.Call<int>("setAdViewBottom");
			}
		}
	}
	/// <summary>
	/// Same as ShowDown but calls setAdViewTop, before going back to MainMenu.
	/// </summary>
	void ShowUp()
	{
		Debug.Log("JiFei");
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				jo.Call<int>("setAdViewTop");
			}
		}
	}
	#endregion
}
