/*
 * Drives the player's bike along the track. FixedUpdate holds forward speed, steers from the
 * accelerometer, applies a one-step jump force and brakes after nitro. Update reads touches for
 * nitro and swipe-up skills, lands or flips the bike, and sets the flags that FixedUpdate then
 * acts on. Hitting a "ColliderDead" object or leaving the lane band calls SetDead, which swaps the
 * rider for a ragdoll and starts PlayerDead; after one second that either calls SetReborn or shows
 * the end stats. The public static flags are reset in Start, and UpdateScore pushes score, speed
 * and skill count to the game controller every 0.2 seconds.
 */
using System;
using System.Collections;
using UnityEngine;

public class PlayerController : MonoBehaviour
{
	/// <summary>
	/// Both update loops stop while this is true, and SetDead returns early when it is already set,
	/// so a crash is handled once per life.
	/// </summary>
	public static bool isDead;
	/// <summary>
	/// Blocks a second jump until the bike lands at or below y 0.25, and keeps nitro from being
	/// switched off while airborne.
	/// </summary>
	public static bool antiDoubleFly;
	public static bool skillPolice;
	public static bool skillHulk;
	public static float motoSpeed;
	
	// ===========Player components============
	private Transform moto; // Xe
	private Transform deadBody; // Nguoi chet
	private Transform liveBody; // Nguoi song
	private GameObject nitro; // Nitro tren xe
	private GameObject vetGio; // Vet gio
	private SoundManager soundManager; // File sound

	// ============Dead or Reborn==============
	private Vector3 deadBodyPos; // Vi tri chet neu dung lenh hoi sinh
	/// <summary>
	/// Only z is kept on revive; x and y are reset in SetReborn.
	/// </summary>
	private Vector3 deadToReborn; // Vi tri hoi sinh
	private Quaternion deadRota;
	/// <summary>
	/// Starting height, restored on revive.
	/// </summary>
	private float playerPositionToReborn;
	
	
	private float tilt;
	private float refVelocityX;
	/// <summary>
	/// Multiplier on motoSpeed while the screen is held; starts at 1.5 and climbs toward 2.
	/// </summary>
	private float holdNitroSpeed;
	/// <summary>
	/// Marks that the bike was tilted, so recentering snaps it exactly level only once.
	/// </summary>
	private bool flagTilt;
	/// <summary>
	/// Set in Update and consumed by the next FixedUpdate, so the jump force lands on a single
	/// physics step.
	/// </summary>
	private bool flagFly;
	/// <summary>
	/// Set by any tilt and cleared on landing; while set, the airborne flip is suppressed.
	/// </summary>
	private bool disable360;
	/// <summary>
	/// True means nitro is off, and FixedUpdate then brakes any forward speed above motoSpeed.
	/// </summary>
	private bool disableNitro;
	
	private void Awake()
	{
		// Fetched in Awake so the controller is already in place when Start calls ChangeSkillIcon.
		GameData.gameControl = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameplayController>();
	}
	
	private void Start()
	{
		holdNitroSpeed = 1.5f;
		
		isDead = false;
		antiDoubleFly = false;
		skillPolice = false;
		skillHulk = false;
		
		// Only the child matching the chosen bike is activated; for example, MOTO 3 enables "Xe3".
		moto = transform.Find("Xe"+GameData.MOTO);
		moto.gameObject.SetActive(true);
		
		nitro = moto.Find("Nitro").gameObject;
		// vetGio is looked up only for bike 5 and stays null on other bikes; SetDead and the
		// countdown test it first, and SetSkillHulk is called only from the bike 5 case.
		if(GameData.MOTO == 5)
		{
			vetGio = moto.Find("Vet gio").gameObject;
		}
		
		liveBody = transform.Find("Human");
		// Parenting the rider to the bike makes him tilt and flip with it.
		liveBody.parent = moto;
		
		deadBody = transform.Find("Human Ragdoll");
		// The ragdoll's local pose is saved so SetReborn can put it back under the player.
		deadBodyPos = deadBody.localPosition;
		deadRota = deadBody.localRotation;
		playerPositionToReborn = transform.position.y;
		
		motoSpeed = 35f;
		soundManager = GetComponent<SoundManager>();
		GameData.gameControl.ChangeSkillIcon();
		StartCoroutine("UpdateScore");
	}
	
	private void FixedUpdate()
	{
		if(isDead || Time.timeScale == 0) return;
		
		// Car sẽ luôn di chuyển trừ khi bật Time về 0 (pause game)
		if(motoSpeed > rigidbody.velocity.z)
		{
			// A lerp with t = fixedDeltaTime closes only a share of the gap each step: from rest
			// with 0.02 s steps, the first step gives z = 0.7. The approach slows near the top, so
			// from 33.8 upward the speed snaps to motoSpeed.
			rigidbody.velocity = Vector3.Lerp(rigidbody.velocity, Vector3.forward * motoSpeed, Time.fixedDeltaTime);
			if(rigidbody.velocity.z >= 33.8f)
			{
				rigidbody.velocity = Vector3.forward * motoSpeed;
			}
		}

		// ±3.52 is the allowed x band; outside it the bike crashes.
		if(transform.position.x <= 3.52f && transform.position.x >= -3.52f)
		{
			// Khi người chơi nghiêng Điện thoại ra 2 hướng sẽ nghiêng xe sang trái hoặc sang phải
			// Nghiêng 1 đoạn đủ dương để cho nhân vật sang phải
			tilt = Input.acceleration.x;
			if(tilt > 0.1f)
			{
				disable360 = true;
				// A tilt of 0.3 gives a 12° yaw and a -30° roll, and a sideways target of 0.3 × 25
				// = 7.5.
				Quaternion twist = Quaternion.Euler(0, tilt * 40, -tilt * 100);
				moto.localRotation = Quaternion.Slerp(moto.localRotation, twist, 5f * Time.fixedDeltaTime);
				// Tỷ lệ quay trái phải
				Vector3 velocity = rigidbody.velocity;
				velocity.x = Mathf.SmoothDamp(velocity.x, tilt * 25, ref refVelocityX, 0.1f);
				rigidbody.velocity = velocity;
				flagTilt = true;
			}
			// Nghiêng 1 đoạn đủ (-) để nhân vật sang trái
			else if(tilt < -0.1f)
			{
				disable360 = true;
				Quaternion twist = Quaternion.Euler(0, tilt * 40, -tilt * 100);
				moto.localRotation = Quaternion.Slerp(moto.localRotation, twist, 5f * Time.fixedDeltaTime);
				// Tỷ lệ quay
				Vector3 velocity = rigidbody.velocity;
				velocity.x = Mathf.SmoothDamp(velocity.x, tilt * 25, ref refVelocityX, 0.1f);
				rigidbody.velocity = velocity;
				flagTilt = true;
			}
			// Nếu hướng di chuyển khác 2 cái trên sẽ quay lại chiếc xe mặc định
			else
			{
				// With no tilt, the bike eases back level. Once near 0° it snaps exactly to level,
				// only once, using flagTilt.
				if((moto.localEulerAngles.z <= -1f || moto.localEulerAngles.z >= 1f) && Mathf.Abs(moto.localEulerAngles.z) != 180f)
				{
					Quaternion twist = Quaternion.Euler(0, 0, 0);
					moto.localRotation = Quaternion.Slerp(moto.localRotation, twist, 7f * Time.fixedDeltaTime);
					Vector3 velocity = rigidbody.velocity;
					velocity.x = Mathf.SmoothDamp(velocity.x, 0, ref refVelocityX, 0.1f);
					rigidbody.velocity = velocity;
				}
				else if(flagTilt)
				{
					moto.localRotation = Quaternion.Euler(0, 0, 0);
					flagTilt = false;
				}
			}
		}
		// Car can explode with shock or drop off 
		else if(!isDead)
		{
			SetDead();
		}


		// Gravity and a free Y axis let the upward push lift the bike; with the default force mode
		// and 0.02 s steps, this is a force of 490 for one step.
		if(flagFly) // bay cao
		{
			// Kích hoạt gravity
			rigidbody.useGravity = true;
			// Bỏ khoá vị trí trục Y
			rigidbody.constraints &= ~RigidbodyConstraints.FreezePositionY;
			rigidbody.AddForce(Vector3.up * 24500f * Time.fixedDeltaTime);
			flagFly = false;
		}

		// Phanh xe
		if(disableNitro)
		{
			if(rigidbody.velocity.z > motoSpeed)
			{
				Vector3 velocity = rigidbody.velocity;
				// Inside FixedUpdate, Time.deltaTime equals the fixed step; once within 1.2 of
				// motoSpeed the speed snaps to it to avoid a long tail.
				velocity.z = Mathf.Lerp(velocity.z, motoSpeed, Time.deltaTime);
				if((velocity.z - motoSpeed) <= 1.2f)
				{
					velocity.z = motoSpeed;
				}
				rigidbody.velocity = velocity;
			}
		}
	}
	
	private void Update()
	{
		if(isDead == true || Time.timeScale == 0)
		{
			return;
		}
		
		// Nếu người chơi đang ấn màn hình :)))
		if(Input.touchCount > 0)
		{
			if(holdNitroSpeed < 2)
			{
				// At 0.2 per second the multiplier goes from 1.5 to 2 in about 2.5 s, so at
				// motoSpeed 35 forward speed rises from 52.5 to 70; the check comes before the
				// add, so the last step can pass 2 slightly.
				holdNitroSpeed += 0.2f * Time.deltaTime;
				Vector3 velocity = rigidbody.velocity;
				velocity.z = motoSpeed * holdNitroSpeed;
				rigidbody.velocity = velocity;
			}
			// Khi chạm vào màn hình
			if(Input.GetTouch(0).phase == TouchPhase.Began)
			{
				// Bật lửa nitros
				nitro.SetActive(true);
				// Phát âm thanh lửa nóng
				soundManager.ChangeToNitroSound();
				// Cho phép sử dụng Nitro
				disableNitro = false;
			}
			
			// Counts as a swipe up when the touch moved 10 or more pixels upward this frame.
			if(Input.GetTouch(0).deltaPosition.y >= 10f)// Sử dụng skill theo hướng Dương
			{
				if(GameData.skillCount > 0)
				{
					switch(GameData.MOTO)
					{
					case 1:
						// Bike 1 jump: spends one charge, and antiDoubleFly stops a repeat until
						// landing.
						if(!flagFly && !antiDoubleFly)
						{
							GameData.skillCount--;
							flagFly = true;
							antiDoubleFly = true;
							soundManager.PlayYeahSound();
						}
						break;
					case 3:
						// Police and Hulk last until CountDownToDisableSkill ends them 10 s later;
						// the counter is clamped at 0.
						if(!skillPolice)
						{
							skillPolice = true;
							GameData.gameControl.PlayPoliceSound();
							GameData.skillCount--;
							if(GameData.skillCount < 0) GameData.skillCount = 0;
							StartCoroutine("CountDownToDisableSkill");
						}
						break;
					case 5:
						if(!skillHulk)
						{
							SetSkillHulk();
							GameData.skillCount--;
							if(GameData.skillCount < 0) GameData.skillCount = 0;
							StartCoroutine("CountDownToDisableSkill");
						}
						break;
					default:
						break;
					}
				}
			}
			
		}
		else if(rigidbody.velocity.z > motoSpeed && !antiDoubleFly && !disableNitro && !skillHulk)
		{
			// Letting go while above motoSpeed turns nitro off once and resets the multiplier to
			// 1.5; FixedUpdate then brakes. A pending jump or Hulk keeps the speed.
			disableNitro = true;
			
			nitro.SetActive(false);
			soundManager.ChangeToNormalSound();
			holdNitroSpeed = 1.5f;
		}
		
		if(transform.position.y <= 0.25f && !flagFly)
		{
			// Landing pins the bike to ride height, turns gravity off and freezes Y again, which
			// re-enables jumping and flipping.
			flagFly = false;
			antiDoubleFly = false;
			
			disable360 = false;
			Vector3 position = transform.position;
			position.y = 0.2655827f;
			transform.position = position;
			
			rigidbody.useGravity = false;
			// Assigning the constraints replaces every flag with FreezePositionY alone.
			rigidbody.constraints = RigidbodyConstraints.FreezePositionY;
			moto.rotation = Quaternion.Euler(0, 0, 0);
		}
		else if(transform.position.y > 0.27f && !flagFly && !disable360)
		{
			// When airborne with no tilt since the last landing and at 35 or more forward speed,
			// the bike spins 180° per second about its left axis.
			if(rigidbody.velocity.z >= 35f)
			{
				moto.Rotate(Vector3.left, 180f * Time.deltaTime);
			}
		}
	}
	
	private void OnCollisionEnter(Collision other)
	{
		// Deadly colliders only play a sound while Hulk is active.
		if(other.transform.tag.Equals("ColliderDead") && !skillHulk)
		{
			SetDead();
		}
		else if(other.transform.tag.Equals("ColliderDead") && skillHulk)
		{
			soundManager.PlayHulkSound();
		}
	}
	
	private void OnCollisionExit(Collision other)
	{
		if(other.transform.tag.Equals("ColliderDead") && skillHulk)
		{
			// Restores the forward speed that the hit may have taken.
			Vector3 velocity = rigidbody.velocity;
			velocity.z = motoSpeed*holdNitroSpeed;
			rigidbody.velocity = velocity;
		}
	}
	
	private void OnDestroy()
	{
		// Clears the shared score, charges and controller reference when the player object goes
		// away.
		GameData.score = 0;
		GameData.skillCount = 0;
		GameData.gameControl = null;
		
		StopAllCoroutines();
		System.GC.Collect();
	}
	
	// Xử lý xe chết
	private void SetDead()
	{
		if(isDead)
		{
			return;
		}
		
		deadToReborn = transform.position;
		// Xe Iron bonus xu
		if(GameData.MOTO == 2)
		{
			// Bike 2 adds 30%, rounded: a score of 1000 becomes 1300.
			GameData.score += Mathf.RoundToInt(GameData.score * 0.3f); 
		}
		
		if(vetGio)
		{
			vetGio.SetActive(false);
		}
		
		moto.localRotation = Quaternion.Euler(0, 0, 0);
		
		liveBody.gameObject.SetActive(false);
		
		rigidbody.useGravity = true;
		rigidbody.freezeRotation = false;
		rigidbody.constraints &= ~RigidbodyConstraints.FreezePositionY;
		
		nitro.SetActive(false);
		
		// Detached so the ragdoll stays in the world instead of moving with the player.
		deadBody.parent = null;
		deadBody.gameObject.SetActive(true);
		
		soundManager.PlayCrashSound();
		if(GameData.MOTO == 3)
		{
			GameData.gameControl.StopPoliceSound();
		}
		GameData.deadCount++;
		
		isDead = true;
		
		GameData.gameControl.UpdateVelocity("0");
		// Bike 4 with a charge left is revived (PlayerDead), so its ride ends only at a later crash.
		if(GameData.MOTO != 4 || GameData.skillCount <= 0)
		{
			// Bike 4 with a charge left skips EndGameStats; PlayerDead makes the same test, so
			// only one of revive or end screen happens.
			GameData.gameControl.EndGameStats();
		}
		// Score stops while dead, so the ragdoll's position is not counted; SetReborn restarts it.
		StopCoroutine("UpdateScore");
		StartCoroutine("PlayerDead");
	}
	
	private IEnumerator UpdateScore()
	{
		while(true)
		{
			yield return new WaitForSeconds(0.2f);
			GameData.gameControl.UpdateScore(Mathf.RoundToInt(transform.position.z));
			// The shown speed is magnitude plus 15 with no decimals: 35 shows as "50".
			GameData.gameControl.UpdateVelocity((rigidbody.velocity.magnitude + 15f).ToString("N00"));
			GameData.gameControl.UpdateSkillCount();
		}
	}
	
	private IEnumerator PlayerDead()
	{
		AdsManager.showInterestialAd("gamegift");
		yield return new WaitForSeconds(1f);
		if(GameData.MOTO == 4 && GameData.skillCount > 0)
		{
			SetReborn();
		}
		else
		{
			GameData.gameControl.ShowEndGameStats();
		}
	}
	
	private IEnumerator CountDownToDisableSkill()
	{
		// After 10 s this ends both Police and Hulk, whichever started it, and turns nitro off so
		// FixedUpdate brakes.
		yield return new WaitForSeconds(10f);
		skillPolice = false;
		GameData.gameControl.StopPoliceSound();
		if(vetGio)
		{
			vetGio.SetActive(false);
		}
		skillHulk = false;
		disableNitro = true;
		nitro.SetActive(false);
		soundManager.ChangeToNormalSound();
	}
	
	private void SetSkillHulk()
	{
		vetGio.SetActive(true);
		// While skillHulk is true, the nitro release in Update is skipped and deadly colliders do
		// not kill.
		skillHulk = true;
		disableNitro = false;
		nitro.SetActive(true);
		soundManager.ChangeToNitroSound();
		Vector3 velocity = rigidbody.velocity;
		velocity.z = motoSpeed * holdNitroSpeed;
		rigidbody.velocity = velocity;
		rigidbody.freezeRotation = true;
	}
	
	// Hồi sinh
	private void SetReborn()
	{
		// Each revive spends one charge; with none, nothing is restored.
		if(GameData.skillCount > 0)
		{
			GameData.skillCount--;
		}
		else return;
		isDead = false;
		
		liveBody.gameObject.SetActive(true);
		deadBody.gameObject.SetActive(false);
		
		deadBody.parent = transform;
		deadBody.localPosition = deadBodyPos;
		deadBody.localRotation = deadRota;
		
		rigidbody.angularVelocity = Vector3.zero;
		// This is a zero vector, so FixedUpdate accelerates again from rest.
		rigidbody.velocity = Vector3.zero * motoSpeed;
		rigidbody.useGravity = false;
		rigidbody.constraints = RigidbodyConstraints.FreezePositionY;
		rigidbody.freezeRotation = true;
		
		moto.localRotation = Quaternion.Euler(0, 0, 0);
		flagTilt = false;
		
		// Revives in the centre lane at the starting height, at the distance of the crash.
		Vector3 position = deadToReborn;
		position.x = 0;
		position.y = playerPositionToReborn;
		transform.position = position;
		transform.rotation = Quaternion.Euler(0, 0, 0);
		
		CameraScript.Reset();
		StartCoroutine("UpdateScore");
		soundManager.ChangeToNormalSound();
		
	}
}
