// The host that plays Unity's part: builds each scene's objects and wires their fields, as a scene file would.
using UnityEngine;

public static class Scenes
{
	// Monsters of each kind in the game's pools: more than any wave of MonsterData1 asks for.
	const int PoolSize = 10;

	/// <summary>The scenes in build order; MainGame is the same scene as MainGame2.</summary>
	public static void Register()
	{
		Engine.AddScene("MainMenu", BuildMainMenu);
		Engine.AddScene("Help", BuildHelp);
		Engine.AddScene("Loading", BuildLoading);
		Engine.AddScene("MainGame2", BuildMainGame);
		Engine.AddScene("MainGame", BuildMainGame);
		Engine.AddScene("Store", BuildStore);
		Engine.AddScene("End", BuildEnd);
		Engine.AddScene("About", BuildAbout);
	}

	static void BuildMainMenu()
	{
		GameObject menu = Obj("Menu", null);
		MenuCtrl mc = menu.AddComponent<MenuCtrl>();
		mc.audioBt = Add<UIStateToggleBtn>("AudioBt", menu.transform);
		mc.musicBt = Add<UIStateToggleBtn>("MusicBt", menu.transform);
		mc.arBt = Add<UIStateToggleBtn>("ArBt", menu.transform);
		mc.gyBt = Add<UIStateToggleBtn>("GyBt", menu.transform);
		mc.languageBt = Add<UIStateToggleBtn>("LanguageBt", menu.transform);
		mc.editBt = Add<UIStateToggleBtn>("EditBt", menu.transform);
		mc.panel = Panel("EditPanel");
		mc.panels = Panels("CopyRight", "CompanyInfo", "Developers", "HelpPanel");
		mc.btas = Sound("ButtonSound", menu.transform);
		mc.bgas = Sound("MenuMusic", menu.transform);
		menu.AddComponent<MainMenuWQ>();
		Add<SelectMap>("SelectMap", null);
		Add<quaverixsSDK>("quaverixsSDK", null);
	}

	static void BuildHelp()
	{
		GameObject help = Obj("Help", null);
		HelpCtrl hc = help.AddComponent<HelpCtrl>();
		hc.helpuis = Add<UIScrollList>("HelpPages", help.transform);
		hc.backbtObj = Obj("BackBt", help.transform);
		hc.playbtObj = Obj("PlayBt", help.transform);
		help.AddComponent<HelpWQ>();
	}

	static void BuildLoading()
	{
		Add<Loading>("Loading", null);
	}

	static void BuildStore()
	{
		Add<StoreWQ>("Store", null);
	}

	static void BuildEnd()
	{
		GameObject end = Obj("End", null);
		EndCtrl ec = end.AddComponent<EndCtrl>();
		ec.as1 = Sound("EndMusic", end.transform);
		ec.as2 = Sound("EndCheer", end.transform);
		ec.itunePanel = Panel("Itune");
		ec.panels = Panels("Result1", "Result2", "Result3", "Result4");
		ec.endLabels = Labels("HeadShots", "Kills", "Time", "Coins", "Score");
		ec.evaluateSprite = Add<PackedSprite>("Rating", end.transform);
		end.AddComponent<EndWQ>();
	}

	static void BuildAbout()
	{
		Add<AboutCtrl>("About", null).panels = Panels("AboutMenu", "RunCar", "SkinCar", "DoorCar", "AboutUs");
		GameObject car = Obj("Car", null);
		RuningCar rc = car.AddComponent<RuningCar>();
		rc.anim1 = car.AddComponent<Animation>();
		rc.anim2 = Add<Animation>("CarCheck", car.transform);
		rc.carMt = new Material[3];
		rc.originTex = new Texture[3];
		rc.newTex = new Texture[3];
		for (int i = 0; i < rc.carMt.Length; i++)
		{
			rc.originTex[i] = new Texture { name = "Skin" + i };
			rc.newTex[i] = new Texture { name = "NewSkin" + i };
			rc.carMt[i] = new Material { name = "Car" + i };
			rc.carMt[i].mainTexture = rc.originTex[i];
		}
		rc.audios = new AudioSource[] { Sound("Wheels", car.transform), Sound("Horn", car.transform), Sound("Switch", car.transform) };
	}

	/// <summary>
	/// The round: the AR camera with the player, guns and launch points; the controllers; the
	/// monster, effect, tracer, grenade, rocket and thrown-object pools; the spawn points; the HUD
	/// and the fire button before the UI camera.
	/// </summary>
	static void BuildMainGame()
	{
		GameObject arCam = Obj("ARCamera", null, new Vector3(0, 2, 0));
		Transform camT = arCam.transform;
		Camera cam = arCam.AddComponent<Camera>();
		arCam.AddComponent<Collider>().radius = 5;
		PlayerCtrl pc = arCam.AddComponent<PlayerCtrl>();
		WeaponCtrl[] wc = new WeaponCtrl[10];
		for (int i = 0; i < wc.Length; i++)
			wc[i] = Weapon(i, camT);
		GameCtrl gc = Add<GameCtrl>("GameCtrl", null);
		// SpawnCtrl.Start equips the guns and so sets the weapon in hand, which GameRef.Start and
		// GameUI.Update read: Starts run in creation order, so it comes first.
		SpawnCtrl sc = Add<SpawnCtrl>("SpawnCtrl", null);
		GameRef gr = Add<GameRef>("GameRef", null);
		GameUI gu = Add<GameUI>("GameUI", null);
		gc.gr = gr;
		pc.gr = gr;
		sc.gr = gr;
		foreach (WeaponCtrl w in wc)
			w.gr = gr;

		gr.gu = gu;
		gr.pc = pc;
		gr.sc = sc;
		gr.wc = wc;
		gr.arCam = cam;
		gr.arCamT = camT;
		gr.targetPos = camT;
		gr.shotBombT = Obj("ShotBombT", camT, new Vector3(0, -0.5f, 1)).transform;
		GameObject shoulei = Obj("Shoulei", camT, new Vector3(-0.5f, -0.5f, 1));
		gr.shouleiSkin = shoulei.AddComponent<SkinnedMeshRenderer>();
		gr.shouleiSkin.enabled = false;
		gr.shouleiAnim = shoulei.AddComponent<Animation>();
		gr.rpgEffect = Obj("RpgFlame", camT, new Vector3(0.5f, -0.5f, 2));
		gr.rpgEffect.active = false;
		GameObject muzzle = Obj("Muzzle", camT, new Vector3(0.5f, -0.5f, 2));
		gr.muzzle = muzzle.AddComponent<Animation>();

		gr.musicAs = Sound("GameMusic", null);
		gr.btAs = Sound("ButtonSound", null);
		gr.bombBtAs = Sound("GrenadeSound", null);
		gr.bloodBtAs = Sound("KitSound", null);
		gr.headShotAs = Sound("HeadShotSound", null);
		gr.heartAs = Sound("Heartbeat", null);

		// The HUD, drawn by the UI camera.
		gr.bloodBar = Add<UIProgressBar>("Life", null);
		gr.gunsicon = Add<PackedSprite>("GunIcon", null);
		gr.bloodScreen = Add<Animation>("BloodScreen", null);
		gr.scoreLabel = Label("Score");
		gr.coinLabel = Label("Coins");
		gr.bulletNum = Label("Bullets");
		gr.clipNum = Label("Clips");
		gr.pausePanel = Panel("Pause");
		gr.addOnPanel = Panel("HeadShotChain");
		gr.addOnSt = Label("Chain");
		gr.nextLevelPanel = Panel("NextLevel");
		gr.nextLevelST = Label("Level");
		gr.headPs = Add<PackedSprite>("Badge", null);
		gr.headPanel = Panel("BadgePanel");
		GameObject raser = Obj("Crosshair", null);
		gr.raser = raser.AddComponent<Animation>();
		gr.rasersT = new Transform[] { Obj("CrossUp", raser.transform).transform, Obj("CrossDown", raser.transform).transform,
			Obj("CrossLeft", raser.transform).transform, Obj("CrossRight", raser.transform).transform };
		// EZ GUI's orthographic camera, far off the world and looking along +z; a touch at screen
		// point (700, 100) becomes a ray from (10300, -140, 0), which meets the fire button ahead.
		// The button stands farther off than its radius: a ray that starts inside a sphere misses it.
		gr.uiCam = Obj("UICamera", null, new Vector3(10000, 0, 0)).AddComponent<Camera>();
		Obj("ShootBt", null, new Vector3(10300, -140, 100)).AddComponent<Collider>().radius = 60;

		gu.gr = gr;
		gu.cam = cam;
		gu.guns = new GameObject[wc.Length];
		for (int i = 0; i < wc.Length; i++)
			gu.guns[i] = wc[i].thisGun;
		gu.muzzle = muzzle;
		gu.muzzleT = muzzle.transform;
		gu.allBlood = Obj("AllBlood", null);
		gu.allPoison = Obj("AllPoison", null);

		// The world: the ground far below the horizon (a sphere, as every collider here), the
		// spawn points ahead of the camera, and the lid that flies off where the first monsters climb out.
		Obj("Ground", null, new Vector3(0, -1004, 0)).AddComponent<Collider>().radius = 1000;
		gr.spawnPos = new Transform[20];
		for (int i = 0; i < gr.spawnPos.Length; i++)
			gr.spawnPos[i] = Obj("SpawnPos" + i, null, new Vector3(-60 + 30 * (i % 5), 0, 60 + 30 * (i / 5))).transform;
		gr.gaizi = Obj("Gaizi", null, new Vector3(0, 0, 150)).AddComponent<Rigidbody>();
		gr.gaizi.isKinematic = true;
		gr.gaizi.gameObject.AddComponent<AudioSource>().clip = new AudioClip();

		MonsterBase[][] pools = new MonsterBase[11][];
		sc.mb = new MonsterBase[11];
		for (int k = 1; k <= 10; k++)
		{
			pools[k] = new MonsterBase[PoolSize];
			for (int i = 0; i < PoolSize; i++)
			{
				pools[k][i] = Monster("Monster" + k + "_" + i, gr, camT);
				pools[k][i].gameObject.SetActiveRecursively(false);
			}
			sc.mb[k] = Monster("Monster" + k, gr, camT);
			Engine.Prefab(sc.mb[k].gameObject);
		}
		gr.m1 = pools[1];
		gr.m2 = pools[2];
		gr.m3 = pools[3];
		gr.m4 = pools[4];
		gr.m5 = pools[5];
		gr.m6 = pools[6];
		gr.m7 = pools[7];
		gr.m8 = pools[8];
		gr.m9 = pools[9];
		gr.m10 = pools[10];

		gr.bombEffect = Effects<Bomb>("Blast", 5);
		gr.bulletEffect = Effects<Bullet>("GroundHit", 10);
		gr.bulletEffect_Body = Effects<Bullet>("BodyHit", 10);
		gr.bulletEffect_Head = Effects<Bullet>("HeadHit", 10);
		gr.bullets = new GunBullets[20];
		for (int i = 0; i < gr.bullets.Length; i++)
		{
			gr.bullets[i] = Add<GunBullets>("Tracer" + i, null);
			gr.bullets[i].tr = gr.bullets[i].transform;
			gr.bullets[i].gameObject.active = false;
		}
		gr.grenades = Pool("Grenade", 5, gr);
		gr.bombs = Pool("Rocket", 5, gr);
		gr.stones = Pool("ThrowObject", 5, gr);
		gr.poisons = Pool("ThrowObject", 5, gr);
		gr.stoneEffect = Effects<Bomb>("StoneHit", 1)[0];

		Add<DXCtrl>("DXCtrl", null);
		Add<MainGame2WQ>("MainGame2WQ", null);
	}

	/// <summary>
	/// Gun i under the camera: the script, its animation and sound on a holder, and the gun's
	/// model (thisGun) hidden until SpawnCtrl shows it.
	/// </summary>
	static WeaponCtrl Weapon(int i, Transform camT)
	{
		GameObject holder = Obj("Weapon" + i, camT, new Vector3(0.5f, -0.5f, 1));
		WeaponCtrl w = holder.AddComponent<WeaponCtrl>();
		w.enabled = false;
		w.gunID = i;
		w.gunAnim = holder.AddComponent<Animation>();
		w.ass = holder.AddComponent<AudioSource>();
		w.asc = Clips(5);
		w.attackForce = 10 + 5 * i;
		// A rocket lives up to 3 s and the pool holds five: rocket guns fire once a second.
		w.shootGap = i == 5 || i == 9 ? 1 : 0.2f;
		w.originalBulletAndClips = new Vector2(30, 3);
		w.thisGun = Obj("Gun" + i, holder.transform);
		w.shootT = Obj("ShootT", w.thisGun.transform, new Vector3(0, 0, 1)).transform;
		// Turned so that -right points ahead: gun 5 fires its rockets along the muzzle's -right.
		w.shootT.localRotation = Quaternion.LookRotation(Vector3.right);
		w.shootT0 = Obj("ShootT0", w.thisGun.transform, new Vector3(0, 0, 1.5f)).transform;
		w.thisGun.SetActiveRecursively(false);
		return w;
	}

	/// <summary>
	/// One monster, tagged "monster", with its body collider, parts, sounds and ragdoll, walking
	/// toward the player, and its "Head" collider that passes headshots on.
	/// </summary>
	static MonsterCtrl Monster(string name, GameRef gr, Transform player)
	{
		GameObject go = Obj(name, null, new Vector3(0, 1, 300));
		go.tag = "monster";
		go.AddComponent<Collider>().radius = 3;
		MonsterCtrl m = go.AddComponent<MonsterCtrl>();
		m.gr = gr;
		m.thisT = go.transform;
		m.thisRigid = go.AddComponent<Rigidbody>();
		m.thisRigid.isKinematic = true;
		m.thisAnim = go.AddComponent<Animation>();
		m.af = go.AddComponent<AIFollow>();
		m.af.target = player;
		m.af.aim = player;
		m.sk = go.AddComponent<Seeker>();
		m.monAs = go.AddComponent<AudioSource>();
		m.monsAc = Clips(3);
		m.walk = "walk";
		m.attacked = "attacked";
		m.attack = "attack";
		m.dead = "dead";
		m.normalType = Obj("Normal", go.transform);
		m.headMesh = Add<SkinnedMeshRenderer>("HeadMesh", m.normalType.transform);
		m.deadType = Obj("Ragdoll", go.transform);
		m.rr = go.AddComponent<RagdollReset>();
		m.rr.bones = new Rigidbody[] { Bone("Spine", m.deadType.transform, 3), Bone("Pelvis", m.deadType.transform, 1.5f) };
		m.HeadBlood = Obj("HeadBlood", go.transform, new Vector3(0, 4, 0));
		m.hb = m.HeadBlood.AddComponent<HeadBlood>();
		m.hb.blood = Obj("Blood", m.HeadBlood.transform);
		m.bloodSlider = Add<UISlider>(name + "Blood", go.transform);
		m.bloodSlider.transform.localPosition = new Vector3(0, 6, 0);
		m.hand1 = Obj("Hand1", go.transform, new Vector3(2, 3, 0)).transform;
		GameObject head = Obj("Head", go.transform, new Vector3(0, 4, 0));
		head.AddComponent<Collider>().radius = 1.5f;
		head.AddComponent<HeadAttack>().mc = m;
		return m;
	}

	static Rigidbody Bone(string name, Transform ragdoll, float height)
	{
		Rigidbody rb = Obj(name, ragdoll, new Vector3(0, height, 0)).AddComponent<Rigidbody>();
		rb.isKinematic = true;
		return rb;
	}

	/// <summary>n pooled effects, each with its inactive child.</summary>
	static T[] Effects<T>(string name, int n) where T : Bomb, new()
	{
		T[] e = new T[n];
		for (int i = 0; i < n; i++)
		{
			e[i] = Add<T>(name + i, null);
			e[i].child = Obj("Effect", e[i].transform);
			e[i].child.active = false;
		}
		return e;
	}

	/// <summary>
	/// n inactive thrown objects with a kinematic rigidbody and a collider: the monsters' stones
	/// and poisons, or grenades and rockets (mass 2) that explode.
	/// </summary>
	static Transform[] Pool(string name, int n, GameRef gr)
	{
		Transform[] t = new Transform[n];
		for (int i = 0; i < n; i++)
		{
			GameObject go = Obj(name, null);
			Rigidbody rb = go.AddComponent<Rigidbody>();
			rb.isKinematic = true;
			go.AddComponent<Collider>().radius = 1;
			if (name == "ThrowObject")
				go.AddComponent<ThrowObjectCtrl>().gr = gr;
			else
			{
				rb.mass = 2;
				go.AddComponent<BombExplode>().gr = gr;
			}
			go.active = false;
			t[i] = go.transform;
		}
		return t;
	}

	// A named object under parent (at the top when null), at the local point at.
	static GameObject Obj(string name, Transform parent, Vector3 at)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = at;
		return go;
	}

	static GameObject Obj(string name, Transform parent)
	{
		return Obj(name, parent, Vector3.zero);
	}

	static T Add<T>(string name, Transform parent) where T : Component, new()
	{
		return Obj(name, parent).AddComponent<T>();
	}

	// An EZ GUI panel, off screen at x = Screen.width until BringIn.
	static UIPanel Panel(string name)
	{
		return Obj(name, null, new Vector3(Screen.width, 0, 0)).AddComponent<UIPanel>();
	}

	static UIPanel[] Panels(params string[] names)
	{
		UIPanel[] p = new UIPanel[names.Length];
		for (int i = 0; i < names.Length; i++)
			p[i] = Panel(names[i]);
		return p;
	}

	static SpriteText Label(string name)
	{
		return Add<SpriteText>(name, null);
	}

	static SpriteText[] Labels(params string[] names)
	{
		SpriteText[] l = new SpriteText[names.Length];
		for (int i = 0; i < names.Length; i++)
			l[i] = Label(names[i]);
		return l;
	}

	static AudioSource Sound(string name, Transform parent)
	{
		AudioSource a = Add<AudioSource>(name, parent);
		a.clip = new AudioClip();
		return a;
	}

	static AudioClip[] Clips(int n)
	{
		AudioClip[] c = new AudioClip[n];
		for (int i = 0; i < n; i++)
			c[i] = new AudioClip();
		return c;
	}
}
