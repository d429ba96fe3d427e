/*
 * Drives the runner in a three-lane running level. Init spawns the selected model from a pool, and
 * StartRun plays an opening sequence before starting the UpdateAction coroutine. Each unpaused
 * frame, that coroutine reads swipes into directInput, steers toward the lane in roadPositionRun
 * and moves the CharacterController forward with jump and gravity. directInput is the shared
 * hand-off: the input reader sets it, and CheckLane, Jump and the roll reset it to Null once a
 * move is taken. Most power-ups keep a remaining time in a field and run a named coroutine that
 * counts it down only while GameData is not paused.
 */
using System.Collections;
using UnityEngine;
using PathologicalGames;
using Holoville.HOTween;

/// <summary>
/// Init fetches the CharacterController with GetComponent and every frame of movement goes through
/// it, so the attribute keeps one on the object.
/// </summary>
[RequireComponent(typeof(CharacterController))]
public class PlayerController : MonoBehaviour{

	/// <summary>
	/// Set in Awake, so it refers to the most recently awakened runner; other classes, and
	/// ProtectShieldCollisionEffect itself, reach the runner through it.
	/// </summary>
	public static PlayerController Instance;
	
	public ParticleSystem protectShieldCollision;
	public GameObject protectShield;

	public GameObject magnetCheck;
	public GameObject newPlayerGuideCheck;

	public GameObject shadow;

	public ParticleSystem getCoinParticle;
	public ParticleSystem getNewPropParticle;
	public ParticleSystem getNengLiangDouParticle;
	public ParticleSystem flyParticle;
	public ParticleSystem magnetBodyParticle;
	public ParticleSystem magnetHeadParticle;

	public ParticleSystem speedUpParticle;
	public ParticleSystem bianShenParticle;

	public ParticleSystem startRunParticle;

	public GameObject enlargeCheck;
	public GameObject reduceHideItem;

	[HideInInspector]
	public bool isReduceHideItem = false;

	/// <summary>
	/// Null means no pending move; any other value stays set until CheckLane, Jump, the roll or a
	/// mouse release clears it.
	/// </summary>
	public enum DirectionInput{Null,Left,Right,Up,Down};	
	
	/// <summary>
	/// These flags choose which readers UpdateAction calls each frame: KeyInput for keyInput and
	/// DirectionAngleInput for touchInput.
	/// </summary>
	public bool keyInput = false;
	public bool touchInput = false;

	
	[HideInInspector]
	public CharacterController characterController;
	
	public enum RoadPosition{Middle,Left,Right};
	/// <summary>
	/// Target lane. CheckLane keeps pushing transform x toward -1.8, 0 or 1.8 until the runner
	/// reaches it, so changing this value alone starts a lane change.
	/// </summary>
	public RoadPosition roadPositionRun;

	Transform modleTran;
	DirectionInput directInput = DirectionInput.Null;
	AnimationManager animationManager;
	GameObject playerBody;
	Animation playerAnimation;
	//input
	Vector3 direction;
	/// <summary>
	/// Screen position where the current press began; every swipe offset and angle is measured from
	/// it.
	/// </summary>
	Vector2 currentPos;
	/// <summary>
	/// True from a press until one direction has been taken, so one swipe yields at most one move.
	/// </summary>
	bool activeInput;
	/// <summary>
	/// Sideways speed in units per second; CheckLane puts it into direction, which MoveForward adds
	/// to the frame's motion.
	/// </summary>
	int turnSpeed = 12;
	//run
	float runSpeed;
	/// <summary>
	/// Velocity carried across frames: y holds jump, fly and gravity speed, while z is rebuilt from
	/// runSpeed every frame.
	/// </summary>
	Vector3 runDirection;
	Vector3 runDirectionByTime;
	float leftSideX = -1.8f;
	float rightSideX = 1.8f;
	/// <summary>
	/// With jumpValue 7 and gravity 20, a normal jump rises for 7 / 20 = 0.35 s before falling.
	/// </summary>
	float jumpValue = 7f;
	float gravity = 20f;

	/// <summary>
	/// Scale given to the spawned model; Enlarge tweens it to twice this value and Recovery sets it
	/// back.
	/// </summary>
	private Vector3 playerOrigScale = new Vector3(0.4f,0.4f,0.4f);

	//TakeOff
	private float takeOffHeight;
	private float takeOffTime;
	
	private float invincibleTime;
	
	private float magnetCheckTime;

	private float speedUpTime;
	
	private float multipleCoinTime;
		
	//ProtectShield
	private float protectShieldTime;

	//Fly
	private float flyTime;

	//Mustkill
	private float mustKillDistance;

	[HideInInspector]
	public MustKillKind curMustkill;

	/// <summary>
	/// Frame counter for the invincibility blink, cycling from 0 to 20.
	/// </summary>
	private int bodyShowCount;

	private bool isProtectShield = false;

	private ItemBase item;

	/// <summary>
	/// Set when a side hit sends the runner back toward another lane. It blocks a second reversal
	/// until CheckLane sees the lane reached or one second has passed in CheckSideCollision.
	/// </summary>
	private bool checkSideCollision = false;

	/// <summary>
	/// Seconds accumulated while checkSideCollision is set; reaching 1 clears the flag.
	/// </summary>
	private float countDeleyInput;

	/// <summary>
	/// Remaining time of the obstacle-removal window, restarted at 0.7 by StartRemoveObstacle.
	/// </summary>
	private float startRemoveObstacleTime = 0.7f;

	private SpawnPool itemPool;

	/// <summary>
	/// While the Fly animation plays, gravity applies only while this is true. MoveForward clears
	/// it once upward speed reaches zero, and EndFly sets it again.
	/// </summary>
	private bool isGrative = true;

	private Transform mustKillSkill;
	private ParticleSystem particleEffect;

	/// <summary>
	/// True from StartMustKillSkill until the skill object has travelled mustKillDistance.
	/// </summary>
	[HideInInspector]
	public bool IsMustKillong = false;
	/// <summary>
	/// Keeps Fly from being applied again each frame while CurPlayerState still reads PreFly;
	/// EndFly clears it.
	/// </summary>
	private bool IsFlying = false;
	
	public enum MustKillKind{
		Mustkill1,
		MustKill2,
		MustKill3,
		MustKill4,
		MustKill5
	};
	
	public bool isCanTouch = true;
	
	/// <summary>
	/// Registers this runner as Instance before any Start or Init call that reaches it.
	/// </summary>
	private void Awake ()
	{
		Instance = this;
		
	}

	public void Init(){

		// animationManager is assigned later in this method, so the model is spawned and wired
		// only on the first call; later calls reuse it.
		if(animationManager == null){
			var pool = PoolManager.Pools["ModelPool"];
			var model = pool.Spawn(ModelData.Instance.GetPrefabName(PlayerData.Instance.GetSelectedModel()));
			modleTran = model;
			model.parent = transform;
			model.localPosition = Vector3.zero;
			model.localScale = playerOrigScale;
			// Integer division of the model id by 100: an id of 301 gives 3 and hangs the magnet
			// body particle on Bip02, while 205 gives 2 and uses Bip01.
			if(PlayerData.Instance.GetSelectedModel() / 100 == 3){
				magnetBodyParticle.transform.parent = model.FindChild("Bip02");
			}else{
				magnetBodyParticle.transform.parent = model.FindChild("Bip01");
			}
			
			magnetBodyParticle.transform.localPosition = new Vector3(0.3779339f,0.0f,1.093123f);
			magnetHeadParticle.transform.parent = model;
			playerBody = model.GetComponentInChildren<SkinnedMeshRenderer>().gameObject;
			playerAnimation = model.animation;
		}
		
		// These are fetched on every call, after the first-call branch, so the AnimationManager
		// found is the one inside the spawned model.
		characterController = GetComponent<CharacterController>();
		animationManager = GetComponentInChildren<AnimationManager>();
		animationManager.Init();
		runSpeed = GameData.Instance.runSpeed;
		if(PlayerData.Instance.GetNewPlayerState()){
			newPlayerGuideCheck.SetActive(true);
			// Until the guide ends, its swipes move the runner; the release of a guide swipe would
			// clear the move it gives.
			isCanTouch = false;
		}else{
			newPlayerGuideCheck.SetActive(false);
		}
		
		PlayerData.Instance.CheckAndSetEveryLevelLiBaoSate();
		PlayerData.Instance.CheckAndSetEveryLevelScoreLiBaoSate();
	}

	/// <summary>
	/// True only for selected levels 1, 2, 3, 5, 7, 9, 15 and 20.
	/// </summary>
	private bool IsLiBaoLevel(){
		var level = PlayerData.Instance.GetSelectedLevel();
		if(level == 1 || level == 2 || level == 3 || level == 5 || level == 7 || level == 9 || level == 15 || level == 20){
			return true;
		}else{
			return false;
		}
	}

	/// <summary>
	/// Resumes running without the opening sequence. UpdateAction exits at once unless PlayerHP is
	/// above zero again by the time it starts.
	/// </summary>
	public void Reborn(){
		GameData.Instance.isStartRun = true;
		animationManager.animationState = animationManager.Run;
		StartCoroutine("UpdateAction");
	}

	public void StartRun(){
		StartCoroutine("WaitToStartRun");
	}

	/// <summary>
	/// The timeline is a 1.0 s hidden start effect, then StandUp, then 0.5 s later Opening. The
	/// effect turns off 1.2 s after Opening, StandUp returns at KaiChangTime after Opening, and
	/// running begins 4.0 s after Opening. For example, KaiChangTime 3 gives waits of 1.8 s and 1.0
	/// s.
	/// </summary>
	private IEnumerator WaitToStartRun()
	{
		playerBody.SetActive(false);
		playerAnimation.Stop();

		// No event layer is active during the intro, so input and UI stay blocked until the layer
		// is set back to UI below.
		GameEventLayerController.Instance.SetEventLayer(GameEventLayerController.EventLayer.Nothing);

		CameraController.Instance.StartRun();
		startRunParticle.gameObject.SetActive(true);
		startRunParticle.Play();

		yield return new WaitForSeconds(1.0f);

		animationManager.animationState = animationManager.StandUp;
		playerBody.SetActive(true);
		shadow.SetActive(true);
		yield return new WaitForSeconds(0.5f);
		animationManager.animationState = animationManager.Opening;
		// The sound plays 0.9 s into the opening, while the coroutine continues separately.
		Invoke("PlayAotemanShowSound",0.9f);
		yield return new WaitForSeconds(1.2f);
		startRunParticle.gameObject.SetActive(false);
		startRunParticle.Stop();

		yield return new WaitForSeconds(ModelData.Instance.GetKaiChangTime(GameData.Instance.selectedModelId) - 1.2f);
		animationManager.animationState = animationManager.StandUp;

		yield return new WaitForSeconds(4.0f - ModelData.Instance.GetKaiChangTime(GameData.Instance.selectedModelId));

		// Any mode other than "WuJin" shows the mission panel and waits 2.5 s more before running.
		if(PlayerData.Instance.GetGameMode().CompareTo("WuJin") != 0){
			ShowMission.Instance.Show();
			yield return new WaitForSeconds(2.5f);
		}

		GameEventLayerController.Instance.SetEventLayer(GameEventLayerController.EventLayer.UI);

		// New players leave the back key disabled here.
		if(!PlayerData.Instance.GetNewPlayerState()){
			GameBackClickManage.Instance.AndroidBackKeyEnable = true;
		}
		ShowProtectShield();
		GameData.Instance.isStartRun = true;
		// UpdateAction and every pause-aware countdown spin while IsPause is true, so it is
		// cleared before the loop starts.
		GameData.Instance.IsPause = false;
		animationManager.animationState = animationManager.Run;
		StartCoroutine("UpdateAction");
	}

	private void ShowProtectShield(){
		// Uses a stored shield automatically at the start of a run; the overload below takes one
		// item from the stock.
		if(PlayerData.Instance.GetItemNum(PlayerData.ItemType.ProtectShield) > 0){
			ShowProtectShield(GameData.ProtectShieldTime *  GameData.Instance.ProtectShieldTimeAddPercent);
		}
	}

	private void PlayAotemanShowSound(){
		AudioManger.Instance.PlaySound(AudioManger.SoundName.AotemanShow);
	}

	public void WaitToWin()
	{
		animationManager.WaitToWin();
	}

	public void Win(){
		StartCoroutine(WaitToEnd());
	}
	
	/// <summary>
	/// Rolls for 0.5 s, then stops UpdateAction so the runner halts, stands for 1.0 s, plays
	/// Opening for KaiChangTime, and stands again.
	/// </summary>
	private IEnumerator WaitToEnd(){

		playerAnimation.Stop();
		animationManager.animationState = animationManager.Roll;
		yield return new WaitForSeconds(0.5f);
		StopCoroutine("UpdateAction");
		animationManager.animationState = animationManager.StandUp;
		yield return new WaitForSeconds(1.0f);
		animationManager.animationState = animationManager.Opening;
		yield return new WaitForSeconds(ModelData.Instance.GetKaiChangTime(GameData.Instance.selectedModelId));
		playerAnimation.Stop();
		animationManager.animationState = animationManager.StandUp;
	}

	/// <summary>
	/// Snaps the runner straight to the lane's x and ground height, keeping z, without the gradual
	/// steering CheckLane applies.
	/// </summary>
	public void SetPlayerPostion(RoadPosition pos)
	{
		roadPositionRun = pos;
		
		switch (roadPositionRun) {
		case RoadPosition.Left:
			transform.localPosition = new Vector3 (leftSideX, 0,transform.localPosition.z);
			break;
		case RoadPosition.Middle:
			transform.localPosition = new Vector3 (0, 0, transform.localPosition.z);
			break;
		case RoadPosition.Right:
			transform.localPosition = new Vector3 (rightSideX, 0,transform.localPosition.z);
			break;
		}
		
	}
	
	public void SetPlayerInput(DirectionInput input){
		directInput = input;
	}
	
	/// <summary>
	/// Items whose isUseAbsorbing is set are skipped here; any other Item-tagged collider is
	/// collected on touch through GetItem.
	/// </summary>
	void OnTriggerEnter(Collider col) {	
		if (col.CompareTag ("Item")) { 
			item = col.GetComponent<ItemBase>();
			if(item.isUseAbsorbing){
				return;
			}
			item.GetItem();
		}
	}
	
	/// <summary>
	/// Frame loop with a fixed order. Input first sets directInput, CheckLane turns it into a lane
	/// and a sideways direction, and MoveForward then moves using that same frame's direction.
	/// yield return 0 waits one frame.
	/// </summary>
	private IEnumerator UpdateAction(){
		while(GameData.Instance.PlayerHP > 0f){
			while(GameData.Instance.IsPause){
				yield return 0;
			}
			if(keyInput && !GameData.Instance.isWin){
				KeyInput();
			}
			
			if(touchInput && !GameData.Instance.isWin){
				DirectionAngleInput();
			}
			CheckLane();
			MoveForward();
			CameraController.Instance.MoveForward();
			yield return 0;
		}

		// Reached once PlayerHP is no longer above zero. The runner slides back, one of two death
		// animations is picked, and IsDead is set.
		StartCoroutine(MoveBack());
		// Integer Random.Range excludes the upper bound, so rand is 0 or 1 with even odds.
		var rand = Random.Range(0,2);
		if(rand == 0){
			animationManager.animationState = animationManager.Dead1;
		}else{
			animationManager.animationState = animationManager.Dead2;
		}

		GameData.Instance.IsDead = true;
	}

	/// <summary>
	/// Each frame covers 10 × deltaTime of the remaining gap to a point 2 units behind. At 60 fps
	/// the first frame moves about 0.33 of the 2 units, and the slide stops within 0.05.
	/// </summary>
	private IEnumerator MoveBack(){
		var z = transform.position.z - 2;
		var complete = false;
		while(!complete){
			transform.position = Vector3.Lerp(transform.position,new Vector3(transform.position.x,transform.position.y,z),10 * Time.deltaTime);
			if(transform.position.z - z < 0.05f){
				complete = true;
			}
			yield return 0;
		}
		yield return 0;
	}
	
	/// <summary>
	/// The caller zeroes runDirection first, so the jump always starts from a vertical speed of
	/// exactly jumpValue. Clearing directInput stops a held Up from jumping again on landing.
	/// </summary>
	private void Jump(){
		
		var rand = Random.Range(0,2);
		if(rand == 0){
			animationManager.animationState = animationManager.Jump1;
		}else{
			animationManager.animationState = animationManager.Jump2;
		}
		runDirection.y += jumpValue;
		AudioManger.Instance.PlaySound(AudioManger.SoundName.Jump);
		directInput = DirectionInput.Null;
	}
	
	/// <summary>
	/// Subtracts 21 from vertical speed. directInput stays Down, so each airborne frame subtracts
	/// again until landing, when CheckLane's roll clears it.
	/// </summary>
	private void QuickGround(){
		runDirection.y -= jumpValue * 3;
		playerAnimation.Stop();
		animationManager.animationState = animationManager.Roll;
	}
	
	private void MoveForward ()
	{	
		// Re-read every frame so speed-ups, enlargement and take-off changes to GameData take
		// effect at once.
		runSpeed = GameData.Instance.runSpeed;
		// SpringJump is set by StartTakeOff; changing it to SpringJumping right away makes TakeOff
		// apply only on this one frame.
		if (GameData.Instance.CurPlayerState == PlayerState.SpringJump) {
			GameData.Instance.CurPlayerState = PlayerState.SpringJumping;
			runDirection = Vector3.zero;
			TakeOff();
		}
		
		if (!IsFlying && GameData.Instance.CurPlayerState == PlayerState.PreFly) {
			IsFlying = true;
			runDirection = Vector3.zero;
			Fly();
		}
		
		// isGrounded reflects the previous Move call, so jumping is only possible after a frame
		// that ended on the ground.
		if(characterController.isGrounded){
			if(directInput == DirectionInput.Up){
				runDirection = Vector3.zero;
				Jump();
			}
    	}else{

			//快速落地
			if (GameData.Instance.CurPlayerState != PlayerState.SpringJumping  
				&& GameData.Instance.CurPlayerState != PlayerState.Fly 
				&& GameData.Instance.CurPlayerState != PlayerState.PreFly 
				&& GameData.Instance.CurPlayerState != PlayerState.LastFly) {
				// Quick landing is skipped during spring jumps and all fly states, so Down cannot
				// cut those arcs short.
				if (directInput == DirectionInput.Down) {
					QuickGround ();
				}
			}
			
			//重力
			if(animationManager.animationState == animationManager.Fly){
				// Under the Fly animation, gravity only wears down Fly's 15.5 upward speed, which
				// takes 15.5 / 20 = 0.775 s. After that y stays at 0 and the runner holds its
				// height until EndFly sets isGrative again.
				if(isGrative){
					runDirection.y -= gravity * Time.deltaTime;
				}
				if(runDirection.y <= 0){
					isGrative = false;
					runDirection.y = 0;
				}
			}else{
				runDirection.y -= gravity * Time.deltaTime;
			}
		}
		
		// Runs before the move so that a lane reversal from last frame's side hit steers this
		// frame.
		CheckSideCollision ();

		// Forward speed is rebuilt each frame instead of accumulating; TransformDirection turns
		// local forward into world space.
		runDirection.z = 0;
		runDirection += transform.TransformDirection (Vector3.forward * runSpeed);
		// Adds CheckLane's sideways speed and scales by deltaTime to get this frame's
		// displacement.
		runDirectionByTime = (runDirection + direction) * Time.deltaTime;

		characterController.Move (runDirectionByTime);

		// Distance counts only the z component of the requested move, not the distance actually
		// travelled after collisions.
		GameData.Instance.RunDistance += runDirectionByTime.z;
		if(!GameData.Instance.isWin){
			// Runs only on every 40th frame, so score grows with frame rate: at 60 fps, 10 points
			// 1.5 times a second. The fall check below is also made only on those frames.
			if(Time.frameCount % 40 == 0){
				// score count
				GameData.Instance.ScoreCount += 10;
				
				//掉落
				if(transform.position.y < -10){
					Application.LoadLevelAsync("UIScene");
				}
			}
		}

	}
	
	/// <summary>
	/// Lanes change one step per input. A swipe toward the edge from an outer lane matches no
	/// branch and is not consumed here.
	/// </summary>
	private void CheckLane(){

		switch (roadPositionRun) {
		case RoadPosition.Middle:
			if(directInput == DirectionInput.Right){
				// The turn animation replaces only Run, so a jump or roll in progress keeps
				// playing while the lane still changes.
				if(animationManager.animationState == animationManager.Run){
					playerAnimation.Stop();
					animationManager.animationState = animationManager.TurnRight;
				}
				roadPositionRun = RoadPosition.Right;
				directInput = DirectionInput.Null;
				AudioManger.Instance.PlaySound(AudioManger.SoundName.Move);
			}else if(directInput == DirectionInput.Left){
				if(animationManager.animationState == animationManager.Run){
					playerAnimation.Stop();
					animationManager.animationState = animationManager.TurnLeft;
				}
				roadPositionRun = RoadPosition.Left;
				directInput = DirectionInput.Null;
				AudioManger.Instance.PlaySound(AudioManger.SoundName.Move);
			}
			
			// Steers toward x 0 at full turnSpeed until within 0.5, then eases the rest with a
			// lerp. For example, starting from 1.8 at 12 units per second, it reaches 0.5 in about
			// 0.11 s. Reaching the lane also clears checkSideCollision.
			if(transform.position.x > 0.5f){
				direction = new Vector3(-turnSpeed,0,0);
			}else if(transform.position.x < -0.5f){
				direction = new Vector3(turnSpeed,0,0);
			}else{
				direction = Vector3.zero;
				checkSideCollision = false;
				transform.position = Vector3.Lerp(transform.position,new Vector3(0,transform.position.y,transform.position.z),6 * Time.deltaTime);
			}
			
			break;
		case RoadPosition.Left:
			if(directInput == DirectionInput.Right){
				if(animationManager.animationState == animationManager.Run){
					playerAnimation.Stop();
					animationManager.animationState = animationManager.TurnRight;
				}
				roadPositionRun = RoadPosition.Middle;
				directInput = DirectionInput.Null;
				AudioManger.Instance.PlaySound(AudioManger.SoundName.Move);
			} 
			
			// Steers left while right of -1.8, then eases onto it.
			if(transform.position.x > leftSideX){
				direction = new Vector3(-turnSpeed,0,0);
			}else{
				direction = Vector3.zero;
				checkSideCollision = false;
				transform.position = Vector3.Lerp(transform.position,new Vector3(leftSideX,transform.position.y,transform.position.z),6 * Time.deltaTime);
			}
			
			break;
		case RoadPosition.Right:
			if(directInput == DirectionInput.Left){
				if(animationManager.animationState == animationManager.Run){
					playerAnimation.Stop();
					animationManager.animationState = animationManager.TurnLeft;
				}
				roadPositionRun = RoadPosition.Middle;
				directInput = DirectionInput.Null;
				AudioManger.Instance.PlaySound(AudioManger.SoundName.Move);
			} 
			
			if(transform.position.x < rightSideX){
				direction = new Vector3(turnSpeed,0,0);
			}else{
				direction = Vector3.zero;
				checkSideCollision = false;
				transform.position = Vector3.Lerp(transform.position,new Vector3(rightSideX,transform.position.y,transform.position.z),6 * Time.deltaTime);
			}
			break;
		}

		// During spring jumps and fly states the roll is not checked, and a pending Down stays
		// set.
		if(GameData.Instance.CurPlayerState == PlayerState.SpringJump 
		   || GameData.Instance.CurPlayerState == PlayerState.SpringJumping 
			|| GameData.Instance.CurPlayerState == PlayerState.Fly 
			|| GameData.Instance.CurPlayerState == PlayerState.PreFly 
			|| GameData.Instance.CurPlayerState == PlayerState.LastFly){
			return;
		}

		// Rolling needs the ground. Random.Range(0,2) uses the integer overload, so rand is 0 or 1
		// and each animation has even odds.
		if(directInput == DirectionInput.Down && characterController.isGrounded){
			playerAnimation.Stop();
			float rand = Random.Range(0,2);
			if(rand < 1f){
				animationManager.animationState = animationManager.Roll;
			}else{
				animationManager.animationState = animationManager.XiaHua;
			}
			directInput = DirectionInput.Null;
			AudioManger.Instance.PlaySound(AudioManger.SoundName.Roll);
		} 
	}

	/// <summary>
	/// A side hit while short of the target lane by more than 0.05 sends the runner back. For
	/// example, heading Middle to Right and hit at x 1.0, the target becomes Middle. From Middle,
	/// the sign of x picks the lane it came from. The flags must equal sides-plus-below or sides
	/// alone; a hit that also touches above does not match.
	/// </summary>
	private void CheckSideCollision(){
		if(roadPositionRun == RoadPosition.Right){
			if(characterController.collisionFlags == (CollisionFlags.Sides | CollisionFlags.Below) || characterController.collisionFlags == CollisionFlags.CollidedSides){
				if(transform.position.x < rightSideX - 0.05f && !checkSideCollision){
					roadPositionRun = RoadPosition.Middle;
					checkSideCollision = true;
				}
			}
		}
		if(roadPositionRun == RoadPosition.Left){
			if(characterController.collisionFlags == (CollisionFlags.Sides | CollisionFlags.Below) || characterController.collisionFlags == CollisionFlags.CollidedSides){
				if(transform.position.x > leftSideX + 0.05f && !checkSideCollision){
					roadPositionRun = RoadPosition.Middle;
					checkSideCollision = true;
				}
			}
		}
		if(roadPositionRun == RoadPosition.Middle){
			if(characterController.collisionFlags == (CollisionFlags.Sides | CollisionFlags.Below) || characterController.collisionFlags == CollisionFlags.CollidedSides){
				if(transform.position.x < -0.05f && !checkSideCollision){
					roadPositionRun = RoadPosition.Left;
					checkSideCollision = true;
				}else if(transform.position.x > 0.05f && !checkSideCollision){
					roadPositionRun = RoadPosition.Right;
					checkSideCollision = true;
				}
			}
		}

		// Clears the block one second after a reversal, even if the lane was never reached.
		if(checkSideCollision){
			countDeleyInput += Time.deltaTime;
			if(countDeleyInput >= 1){
				checkSideCollision = false;
				countDeleyInput = 0;
			}
		}
	}

	private void KeyInput(){
	}
	
	/// <summary>
	/// Clears activeInput 0.2 s after it starts, ending a swipe window.
	/// </summary>
	private IEnumerator CancleActiveInput(){
		yield return new WaitForSeconds(0.2f);
		activeInput = false;
	}

	/// <summary>
	/// Pause, the enlarge state and isCanTouch gate this reader. A press records currentPos. While
	/// it is held, the first frame whose offset passes 10 pixels picks a direction and ends the
	/// swipe. Horizontal offset is tested before vertical. Release clears any move not yet taken.
	/// </summary>
	private void DirectionAngleInput()
	{
		if(GameData.Instance.IsPause){
			return;
		}

		if(!isCanTouch){
			return;

		}

		if(Input.GetMouseButtonDown(0)){
			
			currentPos = Input.mousePosition;
			activeInput = true;
			
		}
		if(Input.GetMouseButton(0) && activeInput){
			float angle = GetAngle(currentPos,Input.mousePosition);
			
			// With dx above 10, GetAngle's sign follows dy. An offset of (+20, +30) gives
			// atan(1.5) = 56.3°, which means Up; under ±45° means Right.
			if(Input.mousePosition.x - currentPos.x > 10.0f){
				if(angle < 45.0f && angle > -45.0f){
					directInput = DirectionInput.Right;
					activeInput = false;
				}else if(angle >= 45.0f){
					// Up and Down are refused while enlarged. The early return leaves activeInput
					// true, so a later sideways part of the same swipe can still give Left or
					// Right.
					if(GameData.Instance.CurPlayerState == PlayerState.Enlarge){
						return;
					}
					directInput = DirectionInput.Up;
					activeInput = false;
				}else if(angle <= -45.0f){
					if(GameData.Instance.CurPlayerState == PlayerState.Enlarge){
						return;
					}
					directInput = DirectionInput.Down;
					activeInput = false;
				}
			}else if(Input.mousePosition.x - currentPos.x < -10.0f){
				if(angle < 45.0f && angle > -45.0f){
					directInput = DirectionInput.Left;
					activeInput = false;
				}else if(angle >= 45.0f){
					if(GameData.Instance.CurPlayerState == PlayerState.Enlarge){
						return;
					}
					directInput = DirectionInput.Down;
					activeInput = false;
				}else if(angle <= -45.0f){
					if(GameData.Instance.CurPlayerState == PlayerState.Enlarge){
						return;
					}
					directInput = DirectionInput.Up;
					activeInput = false;
				}
			}else if(Input.mousePosition.y - currentPos.y > 10.0f){
				if(Input.mousePosition.x - currentPos.x > 0){
					if(angle > 45.0f && angle <= 90.0f){
						if(GameData.Instance.CurPlayerState == PlayerState.Enlarge){
							return;
						}
						directInput = DirectionInput.Up;
						activeInput = false;
					}else if(angle <= 45.0f && angle >= -45.0f){
						directInput = DirectionInput.Right;
						activeInput = false;
					}
				}else if(Input.mousePosition.x - currentPos.x < 0){
					if(angle < -45.0f && angle >= -90.0f){
						if(GameData.Instance.CurPlayerState == PlayerState.Enlarge){
							return;
						}
						directInput = DirectionInput.Up;
						activeInput = false;
					}else if(angle >= -45f){
						directInput = DirectionInput.Left;
						activeInput = false;
					}
				}
			}else if(Input.mousePosition.y - currentPos.y < -10.0f){
				if(Input.mousePosition.x - currentPos.x > 0){
					if(angle > -90.0f && angle < -45.0f){
						if(GameData.Instance.CurPlayerState == PlayerState.Enlarge){
							return;
						}
						directInput = DirectionInput.Down;
						activeInput = false;
					}else if(angle >= -45.0f){
						directInput = DirectionInput.Right;
						activeInput = false;
					}
				}else if(Input.mousePosition.x - currentPos.x < 0){
					if(angle > 45.0f && angle < 90.0f){
						if(GameData.Instance.CurPlayerState == PlayerState.Enlarge){
							return;
						}
						directInput = DirectionInput.Down;
						activeInput = false;
					}else if(angle <= 45.0f){
						directInput = DirectionInput.Left;
						activeInput = false;
					}
				}
			}
		}
		if(Input.GetMouseButtonUp(0)){
			directInput = DirectionInput.Null;
			activeInput = false;
		}
	}
	
	/// <summary>
	/// Uses the corner point (to.x, from.y), so dx = to.x - from.x and dy = to.y - from.y. Atan
	/// returns only -90..90 degrees, so callers recover the quadrant from the sign of dx. With dx 0
	/// the division gives ±infinity and the result is ±90, or NaN if dy is also 0.
	/// </summary>
	public static float GetAngle(Vector3 form, Vector3 to) {
		
		Vector3 v3 = Vector3.zero;
		v3.x = to.x;
		v3.y = form.y;
		
		float dy = to.y - v3.y;
		float dx = v3.x - form.x;
		
		return RadToDegree(Mathf.Atan(dy / dx));
		
	}
	
	/// <summary>
	/// For example, π/4 radians gives 45.
	/// </summary>
	public static float RadToDegree(float radians) {
		return radians * 180 / Mathf.PI;
	}

	public void SuperMonsterEffect(SuperMosterPos pos){
		if(GameData.Instance.CurPlayerState == PlayerState.Enlarge){
			return;
		}
		
		// Pushes the player one lane away from the side named by pos, judged by being within 0.5
		// of a lane centre; a player already in the far lane stays. Enlarged players are not moved.
		if(pos == SuperMosterPos.RoadRight){
			// The 0.5 tolerance means a runner between lane centres, for example at x 1.0, matches
			// neither test and keeps its target.
			if(Mathf.Abs(transform.position.x - rightSideX) < 0.5f){
				roadPositionRun = RoadPosition.Middle;
			}else if(Mathf.Abs(transform.position.x) < 0.5f){
				roadPositionRun = RoadPosition.Left;
			}
		}else{
			if(Mathf.Abs(transform.position.x - leftSideX) < 0.5f){
				roadPositionRun = RoadPosition.Middle;
			}else if(Mathf.Abs(transform.position.x) < 0.5f){
				roadPositionRun = RoadPosition.Right;
			}
		}
	}

	/// <summary>
	/// Stopping the old countdown first keeps two coroutines from draining the same
	/// startRemoveObstacleTime.
	/// </summary>
	public void StartRemoveObstacle(){
		StopCoroutine("CancleRemoveObstacle");
		startRemoveObstacleTime = 0.7f;
		reduceHideItem.SetActive(true);
		reduceHideItem.collider.enabled = true;
		isReduceHideItem = true;
		reduceHideItem.transform.GetChild(0).GetComponent<ParticleSystem>().Play();
		StartCoroutine("CancleRemoveObstacle");
	}

	private IEnumerator CancleRemoveObstacle(){
		// The collider is live only while more than 0.6 of the 0.7 s remains, about the first 0.1
		// s; the object and its particle stay for the full window.
		while(startRemoveObstacleTime > 0){
			startRemoveObstacleTime -= Time.deltaTime;
			if(startRemoveObstacleTime < 0.6f){
				reduceHideItem.collider.enabled = false;
			}
			yield return 0;
		}
		reduceHideItem.transform.GetChild(0).GetComponent<ParticleSystem>().Stop();
		reduceHideItem.SetActive(false);
		isReduceHideItem = false;
	}
	
	public void PlayGetCoinParticle(){
		getCoinParticle.Play();
	}
	
	public void PlayGetNewPropParticle(){
		getNewPropParticle.Play();
	}

	public void PlayGetNLDouParticle(){
		getNengLiangDouParticle.Play();
	}
	
	/// <summary>
	/// The objects are activated before Play, and Stop comes before deactivation in
	/// StopMagnetParticle.
	/// </summary>
	private void PlayMagnetParticle(){
		magnetHeadParticle.gameObject.SetActive(true);
		magnetBodyParticle.gameObject.SetActive(true);
		magnetBodyParticle.Play();
		magnetHeadParticle.Play();
	}
	
	private void StopMagnetParticle(){
		magnetBodyParticle.Stop();
		magnetHeadParticle.Stop();
		magnetHeadParticle.gameObject.SetActive(false);
		magnetBodyParticle.gameObject.SetActive(false);
	}
	
	private void PlayFlyParticle(){
		flyParticle.gameObject.SetActive(true);
		flyParticle.Play();
	}
	
	private void StopFlyParticle(){
		flyParticle.Stop();
		flyParticle.gameObject.SetActive(false);
	}

	/// <summary>
	/// Pauses the game, which halts UpdateAction and every pause-aware timer, and blocks events
	/// during a 1 s tween to twice the original scale. The runner snaps to the middle lane. The
	/// shield is only hidden, not cleared, so Recovery can show it again.
	/// </summary>
	public void Enlarge()
	{
		playerAnimation.Stop();
		animationManager.animationState = animationManager.Run;
		GameData.Instance.IsPause = true;
		GameEventLayerController.Instance.SetEventLayer(GameEventLayerController.EventLayer.Nothing);
		StartCoroutine(EnlargeAnimUpdate());
		HOTween.To(modleTran,1.0f,new TweenParms().Prop("localScale",playerOrigScale * 2).Ease(EaseType.EaseInBounce).
		           OnComplete(EnlargeAnimEnd));
		transform.position = new Vector3(0, transform.position.y, transform.position.z);
		roadPositionRun = RoadPosition.Middle;
		if(CheckProtectShield()){
			HideProtectShield();
		}
	}
	
	/// <summary>
	/// Starting visible, five toggles 0.1 s apart end with the body hidden, so it is forced visible
	/// afterwards and enlargeCheck turns on about 0.5 s in. WaitForSeconds keeps running because
	/// IsPause does not stop Unity time.
	/// </summary>
	private IEnumerator EnlargeAnimUpdate(){
		AudioManger.Instance.PlaySound(AudioManger.SoundName.AotemanToBig);
		playerBody.SetActive(true);
		for(int i = 0; i < 5; i ++){
			if(playerBody.activeInHierarchy){
				playerBody.SetActive(false);
			}else{
				playerBody.SetActive(true);
			}
			yield return new WaitForSeconds(0.1f);
		}
		playerBody.SetActive(true);
		enlargeCheck.SetActive(true);
	}

	/// <summary>
	/// Stopping CancleSpeedUp keeps an earlier speed-up from later resetting speed to origRunSpeed
	/// while enlarged; speed becomes 1.5 times origRunSpeed.
	/// </summary>
	private void EnlargeAnimEnd()
	{
		GameData.Instance.IsPause = false;
		GameEventLayerController.Instance.SetPreEventLayer();
		StopCoroutine("CancleSpeedUp");
		GameData.Instance.runSpeed = GameData.Instance.origRunSpeed * 1.5f;
		animationManager.animationRunSpeed = 1.3f;
		speedUpParticle.gameObject.SetActive(true);
		speedUpParticle.Play();
		bianShenParticle.gameObject.SetActive(true);
		bianShenParticle.Play();
	}

	/// <summary>
	/// Undoes Enlarge's scale, speed and effects. A brief obstacle-removal window opens at the
	/// runner's position, and the shield is shown again if its flag is still set.
	/// </summary>
	public void Recovery()
	{
		modleTran.localScale = playerOrigScale;
		GameData.Instance.runSpeed = GameData.Instance.origRunSpeed;
		animationManager.animationRunSpeed = 1.0f;
		speedUpParticle.gameObject.SetActive(false);
		speedUpParticle.Stop();
		bianShenParticle.gameObject.SetActive(false);
		bianShenParticle.Stop();
		enlargeCheck.SetActive(false);
		StartRemoveObstacle();
		if(CheckProtectShield()){
			protectShield.SetActive(true);
		}
	}

	/// <summary>
	/// Spawns a pooled skill object at the runner's z that CancleMustKillSkill moves forward at
	/// four times run speed. A previous skill still active is despawned first so only one exists.
	/// Model kinds 1 to 5 pick curMustkill and child index kind - 1.
	/// </summary>
	public void StartMustKillSkill(float distance){
		AudioManger.Instance.PlaySound(AudioManger.SoundName.KillSkill);
		PlayerUI.Instance.MustKillItemData.ShowClippedEffect();
		IsMustKillong = true;
		if(itemPool == null){
			itemPool = PoolManager.Pools["ItemPool"];
		}
		StopCoroutine("CancleMustKillSkill");
		if(mustKillSkill != null && mustKillSkill.gameObject.activeSelf){
			particleEffect.Stop();
			particleEffect.gameObject.SetActive(false);
			itemPool.Despawn(mustKillSkill);
			AudioManger.Instance.StopSound(AudioManger.SoundName.KillSkill);
		}
		mustKillSkill = itemPool.Spawn("MustKillSkill");
		mustKillSkill.gameObject.SetActive(true);
		mustKillSkill.localPosition = new Vector3(0,0,transform.position.z);
		mustKillDistance = distance;
		var modelkind = IDTool.GetModleKind(PlayerData.Instance.GetSelectedModel());
		if(modelkind == 1){
			curMustkill = MustKillKind.Mustkill1;
			particleEffect = mustKillSkill.GetChild(0).GetComponent<ParticleSystem>();
		}else if(modelkind == 2){
			curMustkill = MustKillKind.MustKill2;
			particleEffect = mustKillSkill.GetChild(1).GetComponent<ParticleSystem>();
		}else if(modelkind == 3){
			curMustkill = MustKillKind.MustKill3;
			particleEffect = mustKillSkill.GetChild(2).GetComponent<ParticleSystem>();
		}else if(modelkind == 4){
			curMustkill = MustKillKind.MustKill4;
			particleEffect = mustKillSkill.GetChild(3).GetComponent<ParticleSystem>();
		}else if(modelkind == 5){
			curMustkill = MustKillKind.MustKill5;
			particleEffect = mustKillSkill.GetChild(4).GetComponent<ParticleSystem>();
			// Kind 5's particle starts 14 units ahead. CancleMustKillSkill moves it back as fast
			// as its parent moves forward, so it holds its world position.
			particleEffect.transform.localPosition = new Vector3(-0.2314103f,-0.1571474f,14);
		}
		particleEffect.gameObject.SetActive(true);
		particleEffect.Play();
		StartCoroutine("CancleMustKillSkill");
		animationManager.animationState = animationManager.JiNeng2;
	}
	
	/// <summary>
	/// The object travels three times mustKillDistance, and IsMustKillong drops after the first
	/// third. For example, distance 10 and runSpeed 10 give 40 units per second, so the flag clears
	/// after 0.25 s and the object despawns after 0.75 s.
	/// </summary>
	private IEnumerator CancleMustKillSkill(){
		Vector3 distance = Vector3.zero;
		while(distance.z < mustKillDistance * 3){
			if(distance.z > mustKillDistance){
				IsMustKillong = false;
			}
			while(GameData.Instance.IsPause){
				yield return 0;
			}
			distance += GameData.Instance.runSpeed * 4.0f * Time.deltaTime * Vector3.forward;
			mustKillSkill.transform.localPosition += GameData.Instance.runSpeed * 4.0f * Time.deltaTime * Vector3.forward;
			if(curMustkill == MustKillKind.MustKill5){
				particleEffect.transform.localPosition -= GameData.Instance.runSpeed * 4.0f * Time.deltaTime * Vector3.forward;
			}
			yield return 0;
		}
		particleEffect.Stop();
		particleEffect.gameObject.SetActive(false);
		itemPool.Despawn(mustKillSkill);
		AudioManger.Instance.StopSound(AudioManger.SoundName.KillSkill);
			
	}
	
	/// <summary>
	/// Restarts the fly timer and plays PreFly. The upward launch happens in MoveForward once
	/// CurPlayerState reads PreFly.
	/// </summary>
	public void StartFly(float time){
		PlayFlyParticle();
		AudioManger.Instance.PlaySound(AudioManger.SoundName.Fly);
		StopCoroutine("EndFly");
		flyTime = time;
		playerAnimation.Stop();
		animationManager.animationState = animationManager.PreFly;
		StartCoroutine("EndFly");
	}
	
	private void Fly(){
		// Gravity reduces this to zero over 0.775 s, after which height is held.
		runDirection.y = 15.5f;
	} 
	
	/// <summary>
	/// Counts flyTime down only while unpaused, then plays LastFly, resets the state to Null,
	/// restores gravity and allows another flight.
	/// </summary>
	private IEnumerator EndFly(){
		while(flyTime > 0){
			while(GameData.Instance.IsPause){
				yield return 0;
			}
			flyTime -= Time.deltaTime;
			yield return 0;
		}

		animationManager.animationState = animationManager.LastFly;
		GameData.Instance.CurPlayerState = PlayerState.Null;
		isGrative = true;
		IsFlying = false;
		StopFlyParticle();
	}
	
	/// <summary>
	/// The magnet and shield bars share two slots at y -420 and -340. The magnet bar takes
	/// whichever slot the active shield bar is not using, and ShowProtectShield mirrors this.
	/// </summary>
	public void StartMagnetCheck(float time){
		if(PlayerUI.Instance.ProtectOnceTimeProgress.gameObject.activeSelf){
			if(PlayerUI.Instance.ProtectOnceTimeProgress.transform.localPosition.y == -420f){
				PlayerUI.Instance.MagnetTimeProgress.transform.localPosition = new Vector3(-225f,-340.0f,0);
			}else{
				PlayerUI.Instance.MagnetTimeProgress.transform.localPosition = new Vector3(-225f,-420.0f,0);
			}
		}else{
			PlayerUI.Instance.MagnetTimeProgress.transform.localPosition = new Vector3(-225f,-420.0f,0);
		}
		PlayerUI.Instance.MagnetItemData.ShowClippedEffect();
		PlayMagnetParticle();
		AudioManger.Instance.PlaySound(AudioManger.SoundName.Magnet);
		StopCoroutine("CancleMagnetCheck");
		magnetCheck.SetActive(true);
		magnetCheckTime = time;
		PlayerUI.Instance.MagnetTimeProgress.StartCountDown(magnetCheckTime);
		StartCoroutine("CancleMagnetCheck");
	}
	
	private IEnumerator CancleMagnetCheck(){
		// Stops once less than one frame's deltaTime remains, not at exactly zero.
		while(magnetCheckTime > Time.deltaTime){
			while(GameData.Instance.IsPause){
				yield return 0;
			}
			magnetCheckTime -= Time.deltaTime;
			yield return 0;
		}
		magnetCheck.SetActive(false);
		StopMagnetParticle();
	}
	
	/// <summary>
	/// A shield absorbing a hit is cleared, and nearby obstacles are removed for a moment. If more
	/// shields are in stock, another is used automatically after 0.8 s.
	/// </summary>
	public void ProtectShieldCollisionEffect(){
		isProtectShield = false;
		HideProtectShield();
		PlayerController.Instance.StartRemoveObstacle();
		if(PlayerData.Instance.GetItemNum(PlayerData.ItemType.ProtectShield) > 0){
			StartCoroutine(DelayProtectShieldCheck());
		} 
	}
	
	private IEnumerator DelayProtectShieldCheck(){
		PlayerUI.Instance.ProtectOnceTimeProgress.StartCountDown(0.8f);
		yield return new WaitForSeconds(0.8f);
		ShowProtectShield(GameData.ProtectShieldTime * GameData.Instance.ProtectShieldTimeAddPercent);
		
	}
	
	/// <summary>
	/// Each call takes one shield from PlayerData and restarts the countdown, so a shield already
	/// running is replaced, not extended.
	/// </summary>
	public void ShowProtectShield(float time){
		if(PlayerUI.Instance.MagnetTimeProgress.gameObject.activeSelf){
			if(PlayerUI.Instance.MagnetTimeProgress.transform.localPosition.y == -420f){
				PlayerUI.Instance.ProtectOnceTimeProgress.transform.localPosition = new Vector3(-225f,-340.0f,0);
			}else{
				PlayerUI.Instance.ProtectOnceTimeProgress.transform.localPosition = new Vector3(-225f,-420.0f,0);
			}
		}else{
			PlayerUI.Instance.ProtectOnceTimeProgress.transform.localPosition = new Vector3(-225f,-420.0f,0);
		}
		
		isProtectShield = true;
		PlayerData.Instance.ReduceItemNum(PlayerData.ItemType.ProtectShield,1);
		PlayerUI.Instance.ShieldItemData.ShowClippedEffect();
		AudioManger.Instance.PlaySound(AudioManger.SoundName.Shield);
		StopCoroutine("CancleProtectShield");
		protectShield.SetActive(true);
		protectShieldTime = time;
		StartCoroutine("CancleProtectShield");
	}
	
	/// <summary>
	/// isProtectShield drops only when time runs out or a hit consumes it; HideProtectShield only
	/// hides the visual.
	/// </summary>
	private IEnumerator CancleProtectShield(){
		while(protectShieldTime > 0){
			while(GameData.Instance.IsPause){
				yield return 0;
			}
			protectShieldTime -= Time.deltaTime;
			yield return 0;
		}
		protectShield.SetActive(false);
		isProtectShield = false;
	}
	
	public bool CheckProtectShield(){
		return isProtectShield;
	}
	
	public void HideProtectShield(){
		protectShield.SetActive(false);
	}

	/// <summary>
	/// Restarting resets both the remaining time and the blink cycle.
	/// </summary>
	public void StartInvincible(float time){
		StopCoroutine("CancleInvincible");
		invincibleTime = time;
		bodyShowCount = 0;
		GameData.Instance.isInvincible = true;
		StartCoroutine("CancleInvincible");
	}
	
	private IEnumerator CancleInvincible()
	{
		while(invincibleTime > 0){
			while(GameData.Instance.IsPause){
				yield return 0;
			}
				// bodyShowCount cycles 0 to 20: counts 0 to 9 put the body on layer 5 and 10 to 20
				// on layer 9, about ten frames each. The body ends on layer 9.
				if(bodyShowCount < 10){
					playerBody.layer = 5;
				}else{
					playerBody.layer = 9;
				}
				
				invincibleTime -= Time.deltaTime;
				bodyShowCount ++;
				if(bodyShowCount > 20){
					bodyShowCount = 0;
				}
			yield return 0;
		}
		GameData.Instance.isInvincible = false;
		playerBody.layer = 9;
	}
	
	
	/// <summary>
	/// Sets speed to startRunSpeed and snaps the runner to pos. MoveForward's next frame sees
	/// SpringJump and applies takeOffHeight as upward speed. takeOffTime is sqrt(2 × height /
	/// gravity): height 10 gives 1 s, and CancleTakeOff switches to LastFly after half of it, 0.5
	/// s.
	/// </summary>
	public void StartTakeOff(float height,Vector3 pos){
		StopCoroutine("CancleTakeOff");
		GameData.Instance.runSpeed = GameData.Instance.startRunSpeed;
		GameData.Instance.CurPlayerState = PlayerState.SpringJump;
		takeOffHeight = height;
		playerAnimation.Stop();
		animationManager.animationState = animationManager.TakeOff;
		takeOffTime = Mathf.Sqrt(2*height/gravity);
		StartCoroutine("CancleTakeOff");
		transform.position = pos;
		AudioManger.Instance.PlaySound(AudioManger.SoundName.HighJump);
	}
	
	private void TakeOff(){
		runDirection.y = takeOffHeight;
	} 
	
	/// <summary>
	/// Counts down only half of takeOffTime while unpaused, then clears both take-off values.
	/// </summary>
	private IEnumerator CancleTakeOff(){
		float half = takeOffTime / 2;
		while(takeOffTime > half){
			while(GameData.Instance.IsPause){
				yield return 0;
			}
			takeOffTime -= Time.deltaTime;
			yield return 0;
		}
		animationManager.animationState = animationManager.LastFly;
		takeOffTime = 0;
		takeOffHeight = 0;
	}
	
	/// <summary>
	/// Doubles origRunSpeed rather than the current speed, so a second pickup only restarts the
	/// time.
	/// </summary>
	public void StartSpeedUp(float time){ 
		StopCoroutine("CancleSpeedUp");
		speedUpTime = time;
		GameData.Instance.runSpeed = GameData.Instance.origRunSpeed * 2.0f;
		animationManager.animationRunSpeed = 2.0f;
		speedUpParticle.Play();
		StartCoroutine("CancleSpeedUp");
	}
	
	/// <summary>
	/// Ends by setting speed to origRunSpeed itself, not to the speed in effect before
	/// StartSpeedUp.
	/// </summary>
	private IEnumerator CancleSpeedUp(){
		while(speedUpTime > 0){
			while(GameData.Instance.IsPause){
				yield return 0;
			}
			speedUpTime -= Time.deltaTime;
			yield return 0;
		}
		GameData.Instance.runSpeed = GameData.Instance.origRunSpeed;
		animationManager.animationRunSpeed = 1.0f;
		speedUpParticle.Stop();
	}
	
	public void StartMultipleCoin(float time){
		AudioManger.Instance.PlaySound(AudioManger.SoundName.CashMachine);
		// Each pickup raises the multiplier by one and restarts the time; CancleMultipleCoin sets
		// it back to 1 and the bought double coin.
		StopCoroutine("CancleMultipleCoin");
		GameData.Instance.CoinMultiple ++;
		multipleCoinTime = time;
		StartCoroutine("CancleMultipleCoin");
	}
	
	/// <summary>
	/// For example, with GetForeverMultipleCoin returning 1, two pickups raise the multiplier from
	/// 2 to 4, and it returns to 2 when the time runs out.
	/// </summary>
	private IEnumerator CancleMultipleCoin(){
		while(multipleCoinTime > 0){
			while(GameData.Instance.IsPause){
				yield return 0;
			}
			multipleCoinTime -= Time.deltaTime;
			yield return 0;
		}
		GameData.Instance.CoinMultiple = 1.0f + PlayerData.Instance.GetForeverMultipleCoin();
	} 
}
