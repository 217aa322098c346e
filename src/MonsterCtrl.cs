/*
 * Runs one pooled enemy from spawn to death: Init resets the hit flag and helper objects, then the
 * InitIt coroutine sets up animation layers, difficulty stats, movement and the background loops
 * (growl audio, and stone or poison throwing for ids 8 and 4). Damage arrives through the Attacked
 * overloads, HeadShot or KilledByBTL. Each of these lowers bloodValue, and the killing paths set
 * isDead, retag the object "Finish", pay out gold, stop every coroutine and start Dead. Dead
 * scores the kill and calls gr.sc.RemoveMonster. For id 3 it triggers PlayBomb, which damages
 * nearby monsters and possibly the player. The tag doubles as the "already dead" guard shared by
 * all these paths.
 */
using UnityEngine;
using System.Collections;

public class MonsterCtrl : MonsterBase {
	public GameRef gr;
	public GameObject normalType;
	public GameObject deadType;
	public Rigidbody thisRigid;
	public HeadBlood hb;

	public Animation thisAnim;
	public UISlider bloodSlider;
	public SkinnedMeshRenderer headMesh;
	public AIFollow af;
	public CharacterController cc;
	public string attacked;
	public string attack;
	public string dead;

	public GameObject HeadBlood;
	public Transform throwObject;
	public Transform hand1,hand2;

	public AudioSource monAs;
	public AudioClip[] monsAc;
	public ParticleEmitter pe;

	public RagdollReset rr;
	private bool hadhit = false;
	private bool isThrow = false;
	private Transform throwit0;
	private bool isThrow2 = false;
	private Transform throwit;
	private string attack1 = "attack1";
	private Vector3[] randomPos = new Vector3[5];

	/// <summary>
	/// Clip index by use here: 0 on attack, 1 for idle growls, 2 on death. Volume follows
	/// GameSettings.musicVolume.x at play time.
	/// </summary>
	private void PlayAs(int i){
		monAs.clip = monsAc[i];
		monAs.volume = GameSettings.musicVolume.x;
		monAs.Play();
	}
	private IEnumerator AlwaysAudio(){
		while(!isDead){
			// The int overload of Random.Range excludes the maximum, so the gap is a whole 1 to 9
			// seconds.
			yield return new WaitForSeconds(Random.Range(1,10));
			PlayAs(1);
		}
	}

	public void OnDrawGizmos(){
		if(randomPos != null){
			foreach(Vector3 pos in randomPos){
				Gizmos.DrawSphere(pos,1);
			}
		}
	}
	void Awake(){
		if(rr != null){
			rr.Init();
		}
	}
	
	/// <summary>
	/// Runs on every reuse from the pool, so each stat, flag and animation setting must be restored
	/// here rather than assumed from a fresh instance.
	/// </summary>
	private IEnumerator InitIt(){
		if(!bloodSlider.IsHidden()){
			bloodSlider.Hide(true);
		}
		af.canMove = true;
		af.canSearch = true;
		if(id == 5 || id == 7){
			if(Loading.isAr){
				af.canSearch = false;
				// Horizontal offset from af.aim, keeping this monster's own height. The waypoints
				// below are scaled copies of it, ending at aim itself. For example, an offset of
				// (10, y, 20) gives (13, y, 14), (-15, y, 10), (14, y, 8) and (2, y, 2).
				Vector3 pos = new Vector3(thisT.position.x - af.aim.position.x,thisT.position.y,thisT.position.z-af.aim.position.z);
				randomPos[0] = new Vector3(pos.x * 1.3f,pos.y,pos.z*0.7f);
				randomPos[1] = new Vector3(-pos.x * 1.5f, pos.y, pos.z * 0.5f);
				randomPos[2] = new Vector3(pos.x * 1.4f, pos.y, pos.z * 0.4f);
				randomPos[3] = new Vector3(pos.x * 0.2f, pos.y, pos.z * 0.1f);
				randomPos[4] = af.aim.position;
				af.MoveByPos(randomPos);
			}
		}
		normalType.SetActiveRecursively(true);
		// Id 3 skips the dead-type object and the dead and attack clip setup, and also the attack
		// speed change below.
		if(id != 3){
			if(deadType != null){
				deadType.SetActiveRecursively(false);
			}
			thisAnim[attacked].speed = 1.2f;
			thisAnim[dead].speed = 0.8f;
			thisAnim["dead"].layer = 1;
			thisAnim["dead"].speed = 0.8f;
			thisAnim[attack].layer = 1;
		}
			thisAnim[attacked].speed = 1.2f;
		if(id == 8){
			thisAnim["attack1"].layer = 1;
			thisAnim["attack1"].speed = 1f;

		}
		if(attackSpeed != 0)
			if(id != 3)
				thisAnim[attack].speed = 1f/attackSpeed;
		thisAnim[attacked].layer = 1;
		thisAnim[walk].layer = 1;
		thisAnim[walk].wrapMode = WrapMode.Loop;
		if(id == 8){
			StartCoroutine(ThrowObject());
		}
		if(id == 4){
			thisAnim["attack2"].layer = 1;
			thisAnim["attack2"].speed = 0.5f;
			StartCoroutine(ThrowObject2());

		}

		// Hard mode scales health, speed, coins and attack by 1.5 with truncation. For example,
		// 100 health becomes 150 and 7 coins become 10. Hell uses the same values as normal. In
		// every mode the walk clip runs at speed/10, so speed 12 gives clip speed 1.2.
		switch(GameSettings.game_Type){
		case GameSettings.Game_Type.normal:
			if(tag != "monster")
				tag = "monster";
			isDead = false;
			bloodValue = originalBloodValue;
			speed = originalSpeed;
			thisAnim[walk].speed = speed/10f;
			if(headMesh != null)
			if(headMesh.enabled == false)
				headMesh.enabled = true;
			af.enabled = true;

			af.speed = speed;
			coins = originalCoins;
			attackValue = originalAttackValue;
			bloodSlider.Value = bloodValue;
			break;
		case GameSettings.Game_Type.hard:
			if(tag != "monster")
				tag = "monster";
			isDead = false;
			bloodValue = (int)(originalBloodValue * 1.5f);
			speed = originalSpeed*1.5f;
			thisAnim[walk].speed = speed/10f;
			if(headMesh != null)
			if(headMesh.enabled == false)
				headMesh.enabled = true;
			af.enabled = true;
			af.speed = speed;
			coins =(int)(originalCoins * 1.5f);
			attackValue = (int)(originalAttackValue * 1.5f);
			bloodSlider.Value = bloodValue;
			break;
		case GameSettings.Game_Type.hell:
			if(tag != "monster")
				tag = "monster";
			isDead = false;
			bloodValue = originalBloodValue;
			speed = originalSpeed;
			thisAnim[walk].speed = speed/10f;
			if(headMesh != null)
			if(headMesh.enabled == false)
				headMesh.enabled = true;
			af.enabled = true;
			af.speed = speed;
			coins = originalCoins;
			attackValue = originalAttackValue;
			bloodSlider.Value = bloodValue;
			break;
		}
		// Started once isDead is cleared, so a pooled monster that died before growls again.
		StartCoroutine(AlwaysAudio());

		// Intro for these ids outside AR: the monster stands still for 70% of the "out" clip, then
		// resumes at base speed.
		if(id == 1 || id == 2 || id == 6 || id == 9 || id == 10){
			if(!Loading.isAr){
				af.speed = 0;
				thisAnim.Play("out");
				yield return new WaitForSeconds(thisAnim["out"].length*0.7f);
				af.speed = speed;
			}
		}
		// Reads as (id not 5 and not 7) or not AR. Ids 5 and 7 in AR keep the waypoint route set
		// above instead of pathing to the target.
		if(id != 5 && id != 7 || !Loading.isAr){
			if(af.target != null){
				af.PathToTarget(af.target.position);
			}
		}
		// Applied after the intro pause restored af.speed, so the multiplier is applied once per
		// spawn.
		af.speed *= gr.addSpeed;
		thisAnim.Play(walk);
	}


	public override void Init(){
		hadhit = false;
		if(hb != null){
			hb.Init();
		}
		if(rr != null){
			rr.SetData();
		}
		StartCoroutine(InitIt());
	}
	
	/// <summary>
	/// Restores base speed, coins and attack but keeps the current bloodValue. The slider shows the
	/// remaining fraction, for example 40 of 100 shows 0.4.
	/// </summary>
	public override void ReInit(){

			speed = originalSpeed;
			thisAnim[walk].speed = speed/10f;
			af.speed = speed * gr.addSpeed;
			coins = originalCoins;
			attackValue = originalAttackValue;
			bloodSlider.Value = (float)bloodValue/originalBloodValue;
	}
	/// <summary>
	/// Health can go negative before clamping. The tag check lets only the first lethal hit run the
	/// death logic, because the tag becomes "Finish" right away. Later hits still lower bloodValue
	/// and move the slider.
	/// </summary>
	public override void Attacked(int consume) {
		bloodValue -= consume;
		if(bloodSlider.IsHidden()){
			bloodSlider.Hide(false);
		}
		bloodSlider.Value = (float)bloodValue/originalBloodValue;

		if(bloodValue <= 0 && tag == "monster"){
			bloodValue = 0;
			isDead = true;
			af.enabled = false;
			sk.enabled = false;
			af.speed = 0;
			tag = "Finish";
			GameSettings.game_Golds += coins;
			// Ends the growl, throw and attack loops before Dead starts, so none of them can act
			// on a dying monster.
			StopAllCoroutines();
			if(id != 6 && id != 8 && id != 5)
				StartCoroutine(Dead());
			else
				StartCoroutine(Dead());
		}
		else if(tag == "monster"){
			if(id != 8){
				if(!thisAnim.IsPlaying(attacked))
					StartCoroutine(AttackedEffect());
				if(!thisAnim.IsPlaying(attacked))
					thisAnim.Play(attacked,PlayMode.StopAll);
			}
			else{
				// While id 8 is mid-throw, hits cost health but do not interrupt the throw
				// animation.
				if(!isThrow){
					if(!thisAnim.IsPlaying(attacked))
						StartCoroutine(AttackedEffect());
					
					if(!thisAnim.IsPlaying(attacked))
						thisAnim.Play(attacked,PlayMode.StopAll);
				}
			}
		}
	}
	/// <summary>
	/// Same flow as Attacked(int), except that monsters other than id 3 are also knocked upward by
	/// BombFly2.
	/// </summary>
	public override void Attacked(int consume,bool isBomb){
		bloodValue -= consume;
		if(bloodSlider.IsHidden()){
			bloodSlider.Hide(false);
		}
		bloodSlider.Value = (float)bloodValue/originalBloodValue;
		
		if(bloodValue <= 0 && tag == "monster"){
			bloodValue = 0;
			isDead = true;
			af.enabled = false;
			sk.enabled = false;
			af.speed = 0;
			tag = "Finish";
			GameSettings.game_Golds += coins;
			StopAllCoroutines();
			if(id != 3){
				StartCoroutine(BombFly2());
				if(id != 6 && id != 8)
					StartCoroutine(Dead());
				else
					StartCoroutine(Dead());
			}
			else{
				StartCoroutine(Dead());
			}
		}
		else if(tag == "monster"){

				if(!thisAnim.IsPlaying(attacked))
					StartCoroutine(AttackedEffect());
				
				if(!thisAnim.IsPlaying(attacked))
					thisAnim.Play(attacked,PlayMode.StopAll);

		}
	}
	private IEnumerator BombFly2(){
		thisAnim.Stop();
		// A single impulse: a small random sideways push and an upward push of 15 to 44.
		thisRigid.AddForce(new Vector3(Random.Range(2,5),Random.Range(15,45),Random.Range(2,5)));
		yield return 0;
	}
	/// <summary>
	/// For the first 0.1 s the monster moves toward a random point up to 200 units away and 20 to
	/// 349 units high. For the rest of the 2 s it eases back toward ground level at y = 0.
	/// </summary>
	private IEnumerator BombFly(){
		float t = Time.time;
		Vector3 dir = new Vector3(thisT.position.x + Random.Range(-200,200),Random.Range(20,350),thisT.position.z+Random.Range(-200,200));
		while(Time.time < t + 2f){
			if(Time.time > t + 0.1f){
				Vector3 orgPos = new Vector3(thisT.position.x,0,thisT.position.z);
				thisT.position = Vector3.Lerp(thisT.position,orgPos,Time.deltaTime);
			}
			else{
				thisT.position = Vector3.Lerp(thisT.position,dir,Time.deltaTime);
			}

			yield return new WaitForFixedUpdate();
		}
	}
	/// <summary>
	/// Kills outright whatever the damage, with no tag check, so gold and the kill are counted on
	/// every call.
	/// </summary>
	public void KilledByBTL(int consume) {
		bloodValue -= consume;
		bloodValue = 0;
		isDead = true;
		af.enabled = false;
		sk.enabled = false;
		af.speed = 0;
		tag = "Finish";
		GameSettings.game_Golds += coins;
		StopAllCoroutines();
			StartCoroutine(Dead());

	}
	/// <summary>
	/// Head shots deal triple damage, for example attackNum 20 removes 60. The head mesh is hidden
	/// whenever health reaches zero, even if the monster was already tagged dead.
	/// </summary>
	public void HeadShot(int attackNum) {
		bloodValue -= attackNum*3;
		if(bloodSlider.IsHidden()){
			bloodSlider.Hide(false);
		}
		bloodSlider.Value = (float)bloodValue/originalBloodValue;
		if(headMesh != null)
		if(bloodValue <= 0)
		headMesh.enabled = false;
		if(bloodValue <= 0 && tag == "monster"){
			bloodSlider.Hide(true);
			gr.headShotAs.Play();
			// Combo counter. A lethal head shot within 15 s of the previous one adds to
			// gr.addOnNum. A later one restarts it at 1, and the best run is kept in
			// GameSettings.headShotNumInTime. A currentTime of 0 means no head shot has been timed
			// yet.
			if(GameSettings.currentTime > 0){
				if(Time.time - GameSettings.currentTime < 15f){
					gr.addOnNum++;
					if(gr.addOnNum > GameSettings.headShotNumInTime)
						GameSettings.headShotNumInTime = gr.addOnNum;
					gr.addOnSt.Text = "X  "+gr.addOnNum.ToString();

					StartCoroutine(gr.BringShow());
					GameSettings.currentTime = Time.time;
					 
				}
				else{
					if(gr.addOnNum > GameSettings.headShotNumInTime){
						GameSettings.headShotNumInTime = gr.addOnNum;
						gr.addOnNum = 0;
					}
					GameSettings.currentTime = 0;
					GameSettings.currentTime = Time.time;
					gr.addOnNum = 1;
					gr.addOnSt.Text = "X  "+gr.addOnNum.ToString();				
					StartCoroutine(gr.BringShow());
				}
			}
			else{
				GameSettings.currentTime = Time.time;
				gr.addOnNum++;
				if(gr.addOnNum > GameSettings.headShotNumInTime)
					GameSettings.headShotNumInTime = gr.addOnNum;
				gr.addOnSt.Text = "X  "+gr.addOnNum.ToString();

				StartCoroutine(gr.BringShow());
			}

			bloodValue = 0;
			isDead = true;
			af.enabled = false;
			sk.enabled = false;
			thisAnim.Stop();
			af.speed = 0;
			tag = "Finish";
			GameSettings.headShotNum ++;
			// Head-shot kills pay double gold.
			GameSettings.game_Golds += coins*2;

			StopAllCoroutines();
			if(id != 6 && id != 8)
				StartCoroutine(Dead());
			else
				StartCoroutine(Dead());
		}
	}
	/// <summary>
	/// The 0.2 s delay before RemoveMonster lets the death animation start first. The object stays
	/// visible for 2 more seconds before it is deactivated for reuse.
	/// </summary>
	private IEnumerator Dead(){

		PlayAs(2);
		af.canSearch = false;
		GameSettings.killMonNum++;
		if(id != 3){
				GameSettings.game_Score += scoreByMonId[id];
				gr.SetScore();
			// Checks the literal "dead" clip but crossfades the clip named by the dead field.
			if(!thisAnim.IsPlaying("dead"))
				thisAnim.CrossFade(dead);
			yield return new WaitForSeconds(0.2f);
			gr.sc.RemoveMonster(this);
			yield return new WaitForSeconds(2f);
			gameObject.SetActiveRecursively(false);
		}
		else if(id == 3) {
				GameSettings.game_Score += scoreByMonId[id];
				gr.SetScore();
				yield return new WaitForSeconds(0.1f);
				gr.sc.RemoveMonster(this);
				StartCoroutine(PlayBomb());
				yield return new WaitForSeconds(1.6f);
				gameObject.SetActiveRecursively(false);

		}
	}


	private void SetDeadType(bool isHeadShot){
		if(isHeadShot){
			if(headMesh != null){
				headMesh.enabled = false;
				hb.Play();
			}
		}
	}
	
	/// <summary>
	/// Ragdoll variant: normalType is swapped for deadType, rr is played, and the body is pushed
	/// away from gr.shotBombT. Afterwards rr is reset and deadType is recentred so the pooled
	/// object respawns intact.
	/// </summary>
	private IEnumerator Dead(bool isHeadShot){
		af.canSearch = false;
		PlayAs(2);
		GameSettings.killMonNum++;
		
		SetDeadType(isHeadShot);
		af.canMove = false;
		normalType.SetActiveRecursively(false);
		
		yield return new WaitForSeconds(0.01f);
		deadType.SetActiveRecursively(true);
		if(rr != null){
			rr.Play();
		}
		if(id != 3){
			Vector3 dir = gr.shotBombT.position - thisT.position;
			thisRigid.AddForce(dir*500);
			GameSettings.game_Score += scoreByMonId[id];
			gr.SetScore();
			yield return new WaitForSeconds(0.2f);
			gr.sc.RemoveMonster(this);
			yield return new WaitForSeconds(2f);
			rr.Init();
			deadType.transform.localPosition = Vector3.zero;
			gameObject.SetActiveRecursively(false);
		}
		else {
			GameSettings.game_Score += scoreByMonId[id];
			gr.SetScore();
			yield return new WaitForSeconds(0.2f);
			gr.sc.RemoveMonster(this);
			StartCoroutine(PlayBomb());
			yield return new WaitForSeconds(1f);
			gameObject.SetActiveRecursively(false);
		}
		
	}
	/// <summary>
	/// Same scoring and timing as Dead, but without calling RemoveMonster.
	/// </summary>
	private IEnumerator Dead2(){
		af.canSearch = false;
		PlayAs(2);
		GameSettings.killMonNum++;
		if(id != 3){
			GameSettings.game_Score += scoreByMonId[id];
			gr.SetScore();
			if(!thisAnim.IsPlaying("dead"))
				thisAnim.CrossFade(dead);
			yield return new WaitForSeconds(0.2f);
			yield return new WaitForSeconds(2f);
			gameObject.SetActiveRecursively(false);
		}
		else if(id == 3) {
			GameSettings.game_Score += scoreByMonId[id];
			gr.SetScore();
			yield return new WaitForSeconds(0.2f);
			StartCoroutine(PlayBomb());
			yield return new WaitForSeconds(1f);
			gameObject.SetActiveRecursively(false);
			
		}
	}

	/// <summary>
	/// Halts the monster for the length of the hit clip, or 0.3 s for id 8. It then resumes walking
	/// at the difficulty-adjusted speed.
	/// </summary>
	private IEnumerator AttackedEffect(){
		af.speed = 0f;
		if(id != 8){
			yield return new WaitForSeconds(thisAnim[attacked].length);
		}
		else{
			yield return new WaitForSeconds(0.3f);
		}

		af.speed = speed * gr.addSpeed;
		thisAnim.Play(walk,PlayMode.StopAll);
		if(id == 8){
			thisAnim.Play("walk");	
			print("Walking");
		}
	}

	/// <summary>
	/// hadhit limits each life to one attack routine per contact with the ARCamera collider; Init
	/// clears it. Id 5 turns to face its target first. Id 3 dies on contact, which makes it
	/// explode.
	/// </summary>
	void OnTriggerEnter(Collider ote){
		if(bloodValue <= 0)
			return ;
		if(ote.name == "ARCamera" && !hadhit){
			hadhit = true;
			if(id != 3 && id != 5)
				StartCoroutine(Attack(ote));
			else if(id == 5){
				if(af.target != null){
					thisT.LookAt(new Vector3(af.target.position.x,thisT.position.y,af.target.position.z));
				}
				else{
					thisT.LookAt(new Vector3(af.aim.position.x,thisT.position.y,af.aim.position.z));
				}
				StartCoroutine(DogAttack(ote));
			}
			else
				StartCoroutine(Dead());
		}
	}

	/// <summary>
	/// Loops until StopAllCoroutines ends it at death. Each pass with no hit or attack clip playing
	/// freezes the monster, plays "attack" and sends "Attacked" to the collider after 1 s. It then
	/// waits attackSpeed.
	/// </summary>
	private IEnumerator DogAttack(Collider ote){
		if(bloodValue <= 0)
			yield return 0;
		while(true){
			if(!thisAnim.IsPlaying(attacked) && !thisAnim.IsPlaying("attack")) {
				Debug.Log("DogDogDogDogDogDogDogDogDogDogDog");
				PlayAs(0);
				sk.enabled = false;
				af.speed = 0;
				af.enabled =  false;
				thisAnim.Stop();
				thisAnim.Play("attack",PlayMode.StopAll);
				yield return new WaitForSeconds(1f);
				ote.SendMessage("Attacked",SendMessageOptions.DontRequireReceiver);
			}
			yield return new WaitForSeconds(attackSpeed);
		}
	}
	private IEnumerator Attack(Collider ote){
		if(bloodValue <= 0)
			yield return 0;
		// Unlike DogAttack, this keeps striking only while gr.targetPos is within attackRange.
		while(Vector3.Distance(gr.targetPos.position,transform.position) < attackRange){
			if(!thisAnim.IsPlaying(attacked) && !thisAnim.IsPlaying("attack")) {
				PlayAs(0);
				sk.enabled = false;
				af.speed = 0;
				af.enabled =  false;
				thisAnim.Stop();
				if(af.target != null){
					thisT.LookAt(new Vector3(af.target.position.x,thisT.position.y,af.target.position.z));
				}
				else{
					thisT.LookAt(new Vector3(af.aim.position.x,thisT.position.y,af.aim.position.z));
				}
				thisAnim.Play("attack",PlayMode.StopAll);
				yield return new WaitForSeconds(1f);
				ote.SendMessage("Attacked",SendMessageOptions.DontRequireReceiver);
			}
			yield return new WaitForSeconds(attackSpeed);
		}
	}
	private IEnumerator ThrowObject(){

		yield return new WaitForSeconds(1F);
		// Throws only from farther than 30 units from af.target, retrying every 5 s.
		while(!isDead && (Vector3.Distance(thisT.position,af.target.position) > 30)){
			if (!thisAnim.IsPlaying(attacked))
			{
				isThrow = true;
				af.speed = 0;
				thisT.LookAt(new Vector3(gr.arCamT.position.x,thisT.position.y,gr.arCamT.position.z));
				thisAnim.Play(attack1);
				yield return new WaitForSeconds(0.8f);
				// Takes the first inactive pooled stone. If every stone is active, the one used
				// last is thrown again, or the first of the pool before this monster's first throw.
				foreach(Transform stone in gr.stones){
					if(!stone.gameObject.active){
						throwit0 = stone;
						break;
					}
				}
				if(throwit0 == null)
					throwit0 = gr.stones[0];

				throwit0.gameObject.SetActiveRecursively(true);
				throwit0.position = new Vector3(thisT.position.x,20,thisT.position.z);
				throwit0.parent = hand1;

				// The stone rides hand1 for 2.2 s after the 0.8 s wind-up. The final wait is the
				// clip length minus those 3 s.
				throwit0.localPosition = new Vector3(-5,7,0);

				yield return new WaitForSeconds(2.2F);
				throwit0.parent = null;
				throwit0.rigidbody.isKinematic = false;
				throwit0.tag = "Stone";
				Vector3 dir = gr.arCamT.position-thisT.position;
				
				throwit0.rigidbody.AddForce(dir * 30);
				yield return new WaitForSeconds(thisAnim["attack1"].length-3f);

				af.speed = speed * gr.addSpeed;
				isThrow = false;
				thisAnim.Play(walk);
			}
			yield return new WaitForSeconds(5);
		}
	}
	
	/// <summary>
	/// Id 4 version: a poison from gr.poisons spawns at hand1's position and is released 0.1 s
	/// later with force 40 per unit of offset.
	/// </summary>
	private IEnumerator ThrowObject2(){
		
		yield return new WaitForSeconds(1F);
		while(!isDead && (Vector3.Distance(thisT.position,af.target.position) > 30)){
			if (!thisAnim.IsPlaying(attacked))
			{
				isThrow2 = true;
				af.speed = 0;
				thisT.LookAt(new Vector3(gr.arCamT.position.x,thisT.position.y,gr.arCamT.position.z));
				thisAnim.Play("attack2");
				yield return new WaitForSeconds(0.5f);
				foreach(Transform stone in gr.poisons){
					if(!stone.gameObject.active){
						throwit = stone;
						break;
					}
				}
				if(throwit == null)
					throwit = gr.poisons[0];
				throwit.position = hand1.position;
				throwit.gameObject.SetActiveRecursively(true);

				yield return new WaitForSeconds(0.1F);
				throwit.parent = null;
				throwit.rigidbody.isKinematic = false;
				throwit.tag = "Stone";
				Vector3 dir = gr.arCamT.position-thisT.position;
				
				throwit.rigidbody.AddForce(dir * 40);
				yield return new WaitForSeconds(thisAnim["attack2"].length-0.5f);

				af.speed = speed * gr.addSpeed;
				isThrow = false;
				thisAnim.Play(walk);
			}
			yield return new WaitForSeconds(5);
		}
	}

	/// <summary>
	/// Holds the stone at hand1's local position until its rigidbody becomes kinematic.
	/// </summary>
	private IEnumerator SetObject(Transform stone){
		while(!stone.rigidbody.isKinematic){
			stone.localPosition = hand1.localPosition;
			yield return new WaitForFixedUpdate();
		}
		yield return 0;
	}


	/// <summary>
	/// Explosion for id 3. It uses the first idle Bomb effect and deals 100 damage to every live
	/// monster within 30 units. That damage can set off another id 3. The player takes 1 damage
	/// within 45 units. This monster already has isDead set, so the blast skips it.
	/// </summary>
	private IEnumerator PlayBomb(){
		yield return new WaitForSeconds(0.2f);

			foreach(Bomb bomb in gr.bombEffect){
				
				if(!bomb.child.active){
					bomb.Init(thisT.position);
					break;
				}
			}
			if(gr.sc.monsters.Count > 0){
				foreach(MonsterBase mb in gr.sc.monsters){
					if(mb != null)
					if(Vector3.Distance(thisT.position,mb.thisT.position) < 30 && !mb.isDead){
						mb.Attacked(100);
					}
				}
			}
			if(Vector3.Distance(af.target.position,thisT.position)< 45f){
				gr.pc.Attacked(1);
			}
			gameObject.SetActiveRecursively(false);
			print("Bomb");

	}

	/// <summary>
	/// Catches health reaching zero without a kill path having set isDead, for example damage taken
	/// while the tag is not "monster". No gold is paid on this path.
	/// </summary>
	void Update(){
		if(!isDead && bloodValue <= 0){
			isDead = true;
			StartCoroutine(Dead());
		}
	}

}
