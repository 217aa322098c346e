/*
 * Spawns each level's monsters from a text table and advances the level when a wave has been
 * cleared. SpawnMonster looks up the kinds and counts for the level in a "[L<n>]" section and
 * takes an inactive monster from the pools on gr for each one. It places the monster, fills its
 * stats from a "[M<id>]" section through SetData, and then calls Init. RemoveMonster and the
 * spawning flag together decide when the next wave starts. SaveMonsters writes the living monsters
 * to PlayerPrefs, and ResetMonsters reads them back as new instances.
 */
using UnityEngine;
using System.Collections;
using System.IO;//引用此组件能读取文本
/// <summary>
/// Runs one level's wave at a time. Start equips the guns and begins the first wave, and
/// RemoveMonster starts the next wave once the wave is out and the list of live monsters is empty.
/// </summary>
public class SpawnCtrl : MonoBehaviour
{
    /// <summary>
    /// Static, so it is shared with SpawnCtrlDiXing, which reads this field rather than its own.
    /// Start sets it before GetMonKindsNumByLevel loads the level table from it.
    /// </summary>
    public static string fileName = string.Empty;
    public GameRef gr;
    /// <summary>
    /// Prefabs indexed by the saved monster id; ResetMonsters instantiates mb[id], so the array
    /// must have an entry at every id that can be saved.
    /// </summary>
    public MonsterBase[] mb;
    /// <summary>
    /// Stat multiplier sqrt(level*0.1 + 0.9), recomputed at the start of each wave and read by
    /// SetData.
    /// </summary>
    private float coefficient;
    /// <summary>
    /// The monster most recently taken from a pool, reused across every spawn step of the
    /// coroutine.
    /// </summary>
    private MonsterBase m;
    // True while a wave is still coming out, so clearing the list then does not end the level.
    private bool spawning;
    /// <summary>
    /// Holds every monster spawned or restored that RemoveMonster has not yet taken out. Its count
    /// reaching zero, once the whole wave is out, is what ends a level.
    /// </summary>
    public ArrayList monsters = new ArrayList();
	/// <summary>
	/// One instance is reused for every level. Its fields are not cleared, so a level with no
	/// matching section keeps the previous level's kinds and counts.
	/// </summary>
	MonKindNumByLevel mknbl = new MonKindNumByLevel();
	/// <summary>
	/// Rectangle for random spawns in AR mode: x from -90 to 90 and z from 31 to 180, with y set by
	/// height.
	/// </summary>
	private float minx = -90f, maxx = 90f, minz = 31f, maxz = 180f;
	public int[] levelWithMonNum = new int[25] {0, 7, 9, 8, 9, 9, 15, 20, 20, 20,
													20, 20, 20, 20, 20, 20, 20, 20, 20, 20,
													20, 20, 20, 20, 20};
	// 用来标记每个关卡刷新怪物的总数
	private bool isstatic = true;
 
	
    /// <summary>
    /// Sets the level-table resource, readies the equipped guns, and starts the first wave. It runs
    /// once when the component starts.
    /// </summary>
    void Start()
    {
		// Must be set before SpawnMonster runs, because GetMonKindsNumByLevel loads the resource
		// named here.
		fileName = "MonsterData1";

        //EquipGunsID==-1代表数组没有被赋上过值，所以无武器
        if(GameSettings.EquipGunsID.x!=-1)
        {
            // The x and y slots of EquipGunsID are gun indexes into gr.wc. Each slot that is set
            // is enabled and initialised.
            gr.wc[(int)GameSettings.EquipGunsID.x].enabled=true;
            gr.wc[(int)GameSettings.EquipGunsID.x].Init();
        }
        if(GameSettings.EquipGunsID.y!=-1)
        {
            gr.wc[(int)GameSettings.EquipGunsID.y].enabled=true;
            gr.wc[(int)GameSettings.EquipGunsID.y].Init();
        }
        //显示一把枪
        if(GameSettings.EquipGunsID.x!=-1)
        {
            // Only one gun object is shown, the x gun when it exists and otherwise the y gun. Init
            // is then called on that gun a second time.
            gr.wc[(int)GameSettings.EquipGunsID.x].thisGun.SetActiveRecursively(true);
            gr.wc[(int)GameSettings.EquipGunsID.x].Init();
        }
        else if(GameSettings.EquipGunsID.y!=-1)
        {
            gr.wc[(int)GameSettings.EquipGunsID.y].thisGun.SetActiveRecursively(true);
            gr.wc[(int)GameSettings.EquipGunsID.y].Init();
        }
        
        // The coroutine runs the whole wave over several seconds, so Start returns before any
        // monster appears.
        StartCoroutine(SpawnMonster());
    }

	// 从怪物列表中根据怪物类型选取一个空的怪物对象
    MonsterBase GetMB(int kind)
    {
        // Kinds 1 to 10 map to the pools gr.m1 through gr.m10. The first entry whose GameObject is
        // inactive counts as free. A monster stays taken once SpawnMonster activates it.
        if(kind==1)
        {
            foreach(MonsterBase mb1 in gr.m1)
            {

                if(!mb1.gameObject.active)
                {
                    return mb1;
                }
            }
        }
        else if(kind==2)
        {
            foreach(MonsterBase mb2 in gr.m2)
            {

                if(!mb2.gameObject.active)
                {
                    return mb2;
                }
            }
        }
        else if(kind==3)
        {
            foreach(MonsterBase mb3 in gr.m3)
            {

                if(!mb3.gameObject.active)
                {
                    return mb3;
                }
            }
        }
        else if(kind==4)
        {
            foreach(MonsterBase mb4 in gr.m4)
            {

                if(!mb4.gameObject.active)
                {
                    return mb4;
                }
            }
        }
        else if(kind==5)
        {
            foreach(MonsterBase mb5 in gr.m5)
            {

                if(!mb5.gameObject.active)
                {
                    return mb5;
                }
            }
        }
        else if (kind == 6)
        {
            foreach (MonsterBase mb6 in gr.m6)
            {

                if (!mb6.gameObject.active)
                {
                    return mb6;
                }
            }
        }
        else if (kind == 7)
        {
            foreach (MonsterBase mb7 in gr.m7)
            {

                if (!mb7.gameObject.active)
                {
                    return mb7;
                }
            }
        }

        else if (kind == 8)
        {
            foreach (MonsterBase mb8 in gr.m8)
            {

                if (!mb8.gameObject.active)
                {
                    return mb8;
                }
            }
        } else if (kind == 9)
        {
            foreach (MonsterBase mb9 in gr.m9)
            {

                if (!mb9.gameObject.active)
                {
                    return mb9;
                }
            }
        } else if (kind == 10)
        {
            foreach (MonsterBase mb10 in gr.m10)
            {

                if (!mb10.gameObject.active)
                {
                    return mb10;
                }
            }
        }
        // Reached for a kind outside 1 to 10, or when every object in that pool is active.
        return null;
    }
    
    /// <summary>
    /// Spawns one wave. It shows the level banner, reads the kind and count table, and then
    /// releases the groups in order with a 1-second wait after each monster. It clears spawning and
    /// calls RemoveMonster(null) at the end, so a wave that was killed while still coming out ends
    /// the level there.
    /// </summary>
    IEnumerator SpawnMonster()
    {
        spawning = true;
        // Level 1 gives sqrt(1.0) = 1. Level 10 gives sqrt(1.9) ≈ 1.378, so a table blood value of
        // 100 becomes 137.
        coefficient = Mathf.Sqrt(GameSettings.game_Level * 0.1f + 0.9f);

		int nextLevel = 0;
		// Levels up to 30 use their own table section. Above 30 the section cycles through 20 to
		// 29; for example, level 35 reads [L25] and level 40 reads [L20].
		if ( GameSettings.game_Level <= 30)
		{
			nextLevel = GameSettings.game_Level;
		} else {
			nextLevel = 20 + GameSettings.game_Level % 10;
		}
        //第几关，刷怪之前提示
        yield return new WaitForSeconds(1);
        // The banner shows the real level number, not nextLevel. The 1-second and 3-second waits
        // hold spawning until the banner is dismissed.
        gr.nextLevelPanel.BringIn();
        gr.nextLevelST.Text = GameSettings.game_Level.ToString();
        yield return new WaitForSeconds(3);
        gr.nextLevelPanel.Dismiss();

		// 获取下一个关卡要刷新的怪物的种类和数量               注：（最大为5种怪物，不足5种的为0）
		GetMonKindsNumByLevel(nextLevel);
		// 从野蛮人开始，编号为 1
		for (int i = 1; i < 6; i++)
		{
			// The i loop only fixes the order of the groups, from pair 1 to pair 5. Each pass runs
			// just the block whose index matches.
			if (i == 1 && mknbl.n1 != 0)
			{
				for (int j = 0; j < mknbl.n1; j++)
				{
					float height = 1f;
					// Kind 7 is placed at height 2 and every other kind at height 1. The height
					// replaces the y of whatever spawn position is chosen.
					if (mknbl.k1 == 7)
					height = 2;
					// Comes from the pool for this kind; see GetMB for when it gives null.
					m = GetMB(mknbl.k1);
					Vector3 pos = Vector3.zero;
					// Loading.isAr selects a random point in the min/max rectangle. Otherwise the
					// position comes from the gr.spawnPos transforms.
					if (Loading.isAr)
					{
						pos = new Vector3(Random.Range(minx, maxx), height, Random.Range(minz, maxz));
					}
					else
					{
						// Random.Range with ints excludes the maximum, so k is 0 to 15 and points
						// 16 to 19 are never chosen at random.
						int k = Random.Range(0, 16);
						pos = gr.spawnPos[k].position;
						// Only the first monster of group 1, and only for the listed kinds, takes
						// this path. It goes to spawn point 19 after an extra 1-second wait.
						if (j == 0 && (mknbl.k1 == 1 || mknbl.k1 == 2 || mknbl.k1 == 3 || mknbl.k1 == 5
							|| mknbl.k1 == 4 || mknbl.k1 == 7 || mknbl.k1 == 9 || mknbl.k1 == 10))
						{
							// isstatic starts true and is set false here, so the push on gr.gaizi
							// and its sound play only once for this component, not once per wave.
							if (isstatic)
							{
								gr.gaizi.AddForceAtPosition(new Vector3(800f, 4300f, 2800f), new Vector3(80f, 0f, 30f));
								gr.gaizi.audio.volume = GameSettings.musicVolume.x;
								gr.gaizi.audio.Play();
								gr.gaizi.SendMessage("SetToPlay", SendMessageOptions.DontRequireReceiver);
								isstatic = false;
							}
							// This wait comes before the monster is placed, so this first monster
							// appears about 1 second after the effect starts.
							yield return new WaitForSeconds(1);
							pos = gr.spawnPos[19].position;
						}
						else if (mknbl.k1 == 6)
						{
							// Kind 6 always uses spawn point 18 and kind 8 always uses point 16.
							// These rules apply only outside AR mode.
							pos = gr.spawnPos[18].position;
						}
						else if (mknbl.k1 == 8)
						{
							pos = gr.spawnPos[16].position;
						}
						else
						{
							pos = gr.spawnPos[k].position;
						}
					}
					// Only x and z are taken from the chosen point.
					m.thisT.position = new Vector3(pos.x, height, pos.z);
					// Activating the monster before the next GetMB call keeps the pool from giving
					// out the same object twice.
					m.gameObject.SetActiveRecursively(true);
					monsters.Add(m);
					// SetData runs before Init, so the table stats and the wave's coefficient are
					// already on the monster when Init runs.
					SetData(mknbl.k1, m);
					m.Init();
					// One monster per second, so a group of 7 takes about 7 seconds.
					yield return new WaitForSeconds(1);
				}
			}

			// Groups 2 to 5 repeat group 1 without the spawn-point-19 case. Kinds 6 and 8 still go
			// to points 18 and 16.
			if (i == 2 && mknbl.n2 > 0)
			{
				for (int j = 0; j < mknbl.n2; j++)
				{
					float height = 1f;
					if (mknbl.k2 == 7)
					height = 2;
					m = GetMB(mknbl.k2);
					Vector3 pos = Vector3.zero;
					if (Loading.isAr)
					{
						pos = new Vector3(Random.Range(minx, maxx), height, Random.Range(minz, maxz));
					}
					else
					{
						int k = Random.Range(0, 16);
						if (mknbl.k2 == 6)
						{
							pos = gr.spawnPos[18].position;
						}
						else if (mknbl.k2 == 8)
						{
							pos = gr.spawnPos[16].position;
						}
						else
						{
							pos = gr.spawnPos[k].position;
						}
					}
					m.thisT.position = new Vector3(pos.x, height, pos.z);
					m.gameObject.SetActiveRecursively(true);
					monsters.Add(m);
					SetData(mknbl.k2, m);
					m.Init();
					yield return new WaitForSeconds(1);
				}
			}

			if (i == 3 && mknbl.n3 > 0)
			{
				for (int j = 0; j < mknbl.n3; j++)
				{
					float height = 1f;
					if (mknbl.k3 == 7)
					height = 2;
					m = GetMB(mknbl.k3);
					Vector3 pos = Vector3.zero;
					if (Loading.isAr)
					{
						pos = new Vector3(Random.Range(minx, maxx), height, Random.Range(minz, maxz));
					}
					else
					{
						int k = Random.Range(0, 16);
						if (mknbl.k3 == 6)
						{
							pos = gr.spawnPos[18].position;
						}
						else if (mknbl.k3 == 8)
						{
							pos = gr.spawnPos[16].position;
						}
						else
						{
							pos = gr.spawnPos[k].position;
						}
					}
					m.thisT.position = new Vector3(pos.x, height, pos.z);
					m.gameObject.SetActiveRecursively(true);
					monsters.Add(m);
					SetData(mknbl.k3, m);
					m.Init();
					yield return new WaitForSeconds(1);
				}
			}

			if (i == 4 && mknbl.n4 > 0)
			{
				for (int j = 0; j < mknbl.n4; j++)
				{
					float height = 1f;
					if (mknbl.k4 == 7)
					height = 2;
					m = GetMB(mknbl.k4);
					Vector3 pos = Vector3.zero;
					if (Loading.isAr)
					{
						pos = new Vector3(Random.Range(minx, maxx), height, Random.Range(minz, maxz));
					}
					else
					{
						int k = Random.Range(0, 16);
						if (mknbl.k4 == 6)
						{
							pos = gr.spawnPos[18].position;
						}
						else if (mknbl.k4 == 8)
						{
							pos = gr.spawnPos[16].position;
						}
						else
						{
							pos = gr.spawnPos[k].position;
						}
					}
					m.thisT.position = new Vector3(pos.x, height, pos.z);
					m.gameObject.SetActiveRecursively(true);
					monsters.Add(m);
					SetData(mknbl.k4, m);
					m.Init();
					yield return new WaitForSeconds(1);
				}
			}

			if (i == 5 && mknbl.n5 > 0)
			{
				for (int j = 0; j < mknbl.n5; j++)
				{
					float height = 1f;
					if (mknbl.k5 == 7)
					height = 2;
					m = GetMB(mknbl.k5);
					Vector3 pos = Vector3.zero;
					if (Loading.isAr)
					{
						pos = new Vector3(Random.Range(minx, maxx), height, Random.Range(minz, maxz));
					}
					else
					{
						int k = Random.Range(0, 16);
						if (mknbl.k5 == 6)
						{
							pos = gr.spawnPos[18].position;
						}
						else if (mknbl.k5 == 8)
						{
							pos = gr.spawnPos[16].position;
						}
						else
						{
							pos = gr.spawnPos[k].position;
						}
					}
					m.thisT.position = new Vector3(pos.x, height, pos.z);
					m.gameObject.SetActiveRecursively(true);
					monsters.Add(m);
					SetData(mknbl.k5, m);
					m.Init();
					yield return new WaitForSeconds(1);
				}
			}
		}
		// The whole wave is out; if it was already cleared, this starts the next level.
		spawning = false;
		// ArrayList.Remove(null) finds nothing here, so the call only runs RemoveMonster's
		// end-of-level check now that spawning is false.
		RemoveMonster(null);
	}

	// MonsterData1.txt 文件工作表中读取每关刷新的怪物的种类及数量
	void GetMonKindsNumByLevel(int level)
	{
		string line;
		//默认的文档存在这个 Resources 文件夹下。
		//Resources文件夹创建命名为Resources的文件夹,文件夹中的文件会打包的.格式必须为txt
		TextAsset textFile = Resources.Load(fileName, typeof(TextAsset)) as TextAsset;
		// The load uses the static fileName and scans the text line by line.
		StringReader sr = new StringReader(textFile.text);
		// For level 5 the header is "[L5]". StartsWith stays exact because "[L10]" does not start
		// with "[L1]".
		string target = "[L" + level + "]";
		bool isRead = false;
				
		//写一个被ReadLine()方法弄断的死循环.读取一行
		while ((line = sr.ReadLine()) != null)
		{
			//开始读
			if (isRead)
			{
				//到达[.
				if (line.StartsWith("["))
				{
					// The next "[" header ends the section.
					break;
				}
				//该行有数据
				if (line.Length > 0)
				{
					// A data line needs 10 semicolon-separated integers in five kind/count pairs.
					// For example, "1;4;3;2;0;0;0;0;0;0" gives four of kind 1 and two of kind 3. A
					// shorter line throws.
					string[] strArray = line.Split(";"[0]);
					// Each non-empty line in the section overwrites all ten fields, so the last
					// data line wins.
					mknbl.k1 = int.Parse(strArray[0]);
					mknbl.n1 = int.Parse(strArray[1]);
					mknbl.k2 = int.Parse(strArray[2]);
					mknbl.n2 = int.Parse(strArray[3]);
					mknbl.k3 = int.Parse(strArray[4]);
					mknbl.n3 = int.Parse(strArray[5]);
					mknbl.k4 = int.Parse(strArray[6]);
					mknbl.n4 = int.Parse(strArray[7]);
					mknbl.k5 = int.Parse(strArray[8]);
					mknbl.n5 = int.Parse(strArray[9]);
				}
			}

			// This test comes after the isRead block, so the header line is never parsed as data.
			if (line.StartsWith(target))
			{
				isRead = true;
			}
		}
		sr.Close();
	}


    void SetData(int id, MonsterBase mb)
    {
        //从 MonsterData1 中读取怪物的属性值
        string line;
        //默认的文档存在这个 Resources 文件夹下。
        //Resources文件夹创建命名为Resources的文件夹,文件夹中的文件会打包的.格式必须为txt
        TextAsset textFile = Resources.Load("MonsterData1", typeof(TextAsset)) as TextAsset;
        StringReader sr = new StringReader(textFile.text);
        // For monster kind 7 the section is "[M7]". The fields are blood, speed, attack, attack
        // speed, attack range and coins, in that order.
        string target = "[M" + id + "]";
        bool isRead = false;
        //写一个被ReadLine()方法弄断的死循环.读取一行
        while ((line = sr.ReadLine()) != null)
        {
            //开始读
            if (isRead)
            {
                //到达[.
                if (line.StartsWith("["))
                {
                    break;
                }
                //该行有数据
                if (line.Length > 0)
				{
					// 设置属性为txt文件中相应怪物的属性值
                    string[] strArray = line.Split(";"[0]);
                    mb.id = id;
                    // Blood and coins scale by coefficient and are truncated, while speed and the
                    // attack values are used as written. Coins of 10 at level 10 become
                    // (int)(10*1.378) = 13.
                    mb.originalBloodValue = (int)(int.Parse(strArray[0]) * coefficient);
                    mb.originalSpeed = float.Parse(strArray[1]);
                    mb.originalAttackValue = int.Parse(strArray[2]);
                    mb.attackSpeed = float.Parse(strArray[3]);
                    mb.attackRange = float.Parse(strArray[4]);
                    // This uses the coefficient from the latest SpawnMonster call. ResetMonsters
                    // relies on it already being set.
                    mb.originalCoins = (int)(int.Parse(strArray[5]) * coefficient);
            }
        }

			if (line.StartsWith(target))
			{
				isRead = true;
			}
		}
		sr.Close();
	}

	// 怪物死亡后将其从列表中移除，全部移除后进入下一关
	public void RemoveMonster( MonsterBase mm )
    {
        // The level advances only when the list is empty and the wave is out. Removing a monster
        // that is not in the list still triggers the check.
        monsters.Remove( mm );
        
        if( monsters.Count == 0 && !spawning )
        {
            // The level is raised before the coroutine starts, so the coroutine computes
            // coefficient and nextLevel for the new level.
            GameSettings.game_Level++;
            StartCoroutine( SpawnMonster() );
        }
    }

    public void SaveMonsters()
    {
        // Skipping dead monsters keeps the saved slots dense. For example, a list of alive A, dead
        // B and alive C saves A as slot 0 and C as slot 1, with MonsterNum 2.
        int count = 0;// 记录上次游戏退出时，还有几个怪物活着

        for( int i = 0; i < monsters.Count; i++ )
        {
            MonsterBase mb = monsters[i] as MonsterBase;
			// 通过遍历整个怪物列表的方式找出未被移除的活怪的信息（position，id，bloodvalue，speed等）
            if( !mb.isDead )
            {
                // Keys are built per slot, such as "MonsterPos0_X", "MonsterID0", "MonsterBlood0"
                // and "MonsterSpeed0". ResetMonsters reads the same names back.
                PlayerPrefs.SetFloat( "MonsterPos" + count +"_X", mb.thisT.position.x );       // 位置构成目的是为了保存坐标
                PlayerPrefs.SetFloat( "MonsterPos" + count +"_Y", mb.thisT.position.y );
                PlayerPrefs.SetFloat( "MonsterPos" + count +"_Z", mb.thisT.position.z );

                PlayerPrefs.SetInt( "MonsterID" + count, mb.id );
                PlayerPrefs.SetInt( "MonsterBlood" + count, mb.bloodValue );
                PlayerPrefs.SetFloat( "MonsterSpeed" + count, mb.speed );

                count++;
            }           
        }
        //count 为怪兽的数量，存储怪兽的数量
        PlayerPrefs.SetInt( "MonsterNum", count );
    }

	// 玩家重新开始游戏时，按保存的位置重新创建怪兽，并恢复怪兽的信息
	public void ResetMonsters()
	{
		// GetInt gives 0 when the key was never saved, so nothing is restored.
		int num = PlayerPrefs.GetInt("MonsterNum");
		if (num > 0)
		{
			for (int i = 0; i < num; i++)
			{
				int height = 1; // 定义怪兽的高度
				int id = PlayerPrefs.GetInt("MonsterID" + i);// 获取怪兽id
				// Restored monsters are new instances of mb[id] at the saved position, including
				// the saved y, with this object's rotation. They do not come from the gr pools.
				MonsterBase m = Instantiate(mb[id], new Vector3(PlayerPrefs.GetFloat("MonsterPos" + i + "_X"), PlayerPrefs.GetFloat("MonsterPos" + i + "_Y"), PlayerPrefs.GetFloat("MonsterPos" + i + "_Z")), transform.rotation) as MonsterBase;// 实例怪兽对象
				monsters.Add(m);
				// SetData fills the table stats first. The saved blood and speed are written
				// afterward so they are not replaced by the table values.
				SetData(id, m);
				m.bloodValue = PlayerPrefs.GetInt("MonsterBlood" + i);// 初始化怪兽信息为设定值
				m.speed = PlayerPrefs.GetFloat("MonsterSpeed" + i);
				// ReInit, not Init, is called on restored monsters.
				m.ReInit();
			}
		}
	}

	/// <summary>
	/// Holds one level's table row: kind kN and count nN for five groups. Unused groups have both
	/// set to 0.
	/// </summary>
	public class MonKindNumByLevel
	{
		public int k1;
		public int n1;
		public int k2;
		public int n2;
		public int k3;
		public int n3;
		public int k4;
		public int n4;
		public int k5;
		public int n5;
	}
}
