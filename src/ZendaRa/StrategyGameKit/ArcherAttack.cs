/*
 * Drives the player archer's touch-controlled shot. Update reads touches: a press starts charging,
 * dragging aims the bow by posing the body and arms and builds shootVector, and release picks
 * which attack to fire. WantsAttack then reports that choice, and Attack starts the inherited
 * projectile coroutine, puts the attack on cooldown and resets state through FinishAttack.
 * Everything is gated on shared GameData state: in Duel mode only while the duel is in
 * PlayerReady, otherwise only while dataUnion.isPlayerStart is set, which Attack clears after each
 * shot. An "EnemyDead" event sets isEnd and stops Update for good.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MyFramework;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Spine.Unity;

/// 主角攻击
/// </summary>

namespace ZendaRa.StrategyGameKit
{
	public class ArcherAttack : Attacks
	{
		private float prepareAnimationTimer;
		private float attackAnimationTimer;
		public const float MaxXGap = 1f;
		public const float MaxScreenBoundGap = 0.2f;
		public const float ForceFractor = 5f;

		private int currSelectAttack = 0;
		bool isStartAttack = false;
		public Vector3 rightArmOrgPos;
		private Vector3 preTouchPos;
		private float minDist = 0.0f;
		private float preAttackLastTime;
		private float preAttackTimer;
		private Quaternion armRootBaseRotation = new Quaternion(0.0f, 0.0f, -0.9f, 0.9f);
		private Quaternion rightHandBaseRotation = new Quaternion(0.0f, 0.0f, -1f, 0.21f);
		private Quaternion waistBaseRotation = new Quaternion(0.0f, 0.0f, -1f, 0.21f);

		bool isFinishAttack= false;
		List< string> releaseSkill;

		public static float TRIGER_GAP = 2;

		private bool isUseLine= false;

		public SkeletonAnimation skeletonAnimation;

		public float bodyAngle= 0;
		public float leftArmAngle= 0;
		public float rigArmAngle= 0;
		public float smallArmAngle= 0;

		bool isEnd = false;

		Quaternion bodyOrgRotation;

		public Slider slider;

		public bool isPress= false;

		public bool isUseEnergyLine= false;

		public override Movement Init(Character character)
		{
			var result = base.Init(character);
			attacks = new List<AttackData>();
			preAttackLastTime = 2.0f;

			// skillId is a '|'-separated list of attack ids, and ids missing from
			// attackDataDictionary are skipped. For example, "a|b|c" with b unknown yields attacks
			// [a, c], and later indices follow that shortened list.
			string[] attackIds = character.WeaponData.skillId.Split(new char[] { '|' }); 
			for(int i= 0; i < attackIds.Length; ++i)
			{
				if(GameData.Instance.attackDataDictionary.ContainsKey(attackIds[i]))
				{
					AttackData attackData = GameData.Instance.attackDataDictionary[attackIds[i]];
					attacks.Add(attackData);
				}
			}

			coolDownTimes = new float[attacks.Count];
			// Every attack ends this loop with zero cooldown, so any of them can fire on the first
			// release.
			for (int i = 0; i < coolDownTimes.Length; i++) {
				coolDownTimes [i] = attacks [i].coolDownTime;
				coolDownTimes [i] = 0;
			}

			// -1 means no attack is chosen; only a touch release in Update sets a real index.
			currentAttack = -1;

			preAttackTimer = preAttackLastTime;

			isUseLine = GameData.Instance.profileData.IsUseGuideLine;

			// attackTime is the hold time for a full charge. A press held 0.5 s (2 s in Obstacle
			// mode) fills the slider and reaches the largest shootPower.
			if (GameData.Instance.gameMode == GameMode.Obstacle) {
				attackTime = 2.0f;
			} else {
				attackTime = 0.5f;
			}

			// Saved so Attack can put the body back to this pose after a Duel shot, undoing the
			// lean applied by RotateBowAndArrow.
			bodyOrgRotation = character.characterPartController.body.rotation;
			return result;
		}

		public override bool WantsAttack() {
			if (!enabled) {
				return false;
			}

			if (GameData.Instance.gameMode == GameMode.Duel
			    && GameData.Instance.dataUnion.duelState.state != DuelStateEnum.PlayerReady) {
				return false;
			}

			if (GameData.Instance.gameMode != GameMode.Duel && !GameData.Instance.dataUnion.isPlayerStart) {
				return false;
			}

			// True only after a release has chosen an attack while no press is held and a drag set
			// attackReady, so a tap without a move never fires.
			if (attackReady && attackFingerId == -1 && currentAttack >= 0) {

				isFinishAttack= false;

				return true;
			}
			return false;
		}

		public override void ReadyAttack() {
			base.ReadyAttack();
			Debug.Log("readyAttack..");
		}

		public override void Attack() {
			if (GameData.Instance.gameMode == GameMode.Duel
				&& GameData.Instance.dataUnion.duelState.state != DuelStateEnum.PlayerReady) {
				return;
			} else {
				// Clearing isPlayerStart means that, outside Duel mode, Update and WantsAttack
				// stay idle after this shot until isPlayerStart is set again.
				GameData.Instance.dataUnion.isPlayerStart = false;
			}
			// base.Attack reads currentAttack to start the shot, and the cooldown line below uses
			// it too. FinishAttack resets it to -1, so it must come after both.
			base.Attack();
			if (coolDownTimes != null && currentAttack != -1) {
				coolDownTimes [currentAttack] = attacks [currentAttack].coolDownTime;
			}

			character.characterPartController.weaponMovePos.gameObject.SetActive(false);

			FinishAttack ();

			if (GameData.Instance.dataUnion.mainCharacter.line != null) {

				if (GameData.Instance.gameMode == GameMode.Duel) {
					float scale= 0.005f;
					GameData.Instance.dataUnion.mainCharacter.line.SetPos(
						character.characterPartController.rightArm.position, shootVector, scale, true, scale, scale * 3.0f);
				}

				GameData.Instance.dataUnion.mainCharacter.line.Hidden();
			}

			if (GameData.Instance.gameMode == GameMode.Duel) {
				character.characterPartController.body.rotation= bodyOrgRotation;
			}
			// Resets the Spine skeleton to its setup pose and clears track 0, so the
			// bow_preAttack_L pose set while aiming does not carry over after the shot.
			skeletonAnimation.skeleton.SetToSetupPose();
			skeletonAnimation.state.ClearTrack(0);

			FightSceneManager.instance.StopEatApple();
		}

		/// <summary>
		/// Collects the UI elements under Input.mousePosition through the current EventSystem; the
		/// list comes back sorted, so element 0 is the topmost hit.
		/// </summary>
		private static List<RaycastResult> RaycastUIUnderPointer()
		{
			//实例化点击事件  
			PointerEventData eventData = new PointerEventData(UnityEngine.EventSystems.EventSystem.current);
			eventData.pressPosition = Input.mousePosition;
			eventData.position = Input.mousePosition;

			List<RaycastResult> list = new List<RaycastResult>();
			UnityEngine.EventSystems.EventSystem.current.RaycastAll(eventData, list);//RaycastAll后ugui会自己排序   
			return list;
		}

		void Update() {
			if (character == null) {
				return;
			}
            
			if (isEnd) {
				return;
			}

			// Cooldowns tick before the turn and pause checks, so they keep running while it is
			// not the player's turn; only isEnd or a missing character stops them.
			if (coolDownTimes != null) {
				for (int i = 0; i < coolDownTimes.Length; i++) {
					if (coolDownTimes [i] > 0) {
						coolDownTimes [i] -= Time.deltaTime;
					}
				}
			}

			if (GameData.Instance.gameMode == GameMode.Duel
				&& GameData.Instance.dataUnion.duelState.state != DuelStateEnum.PlayerReady) {
				return;
			}

			if (GameData.Instance.gameMode == GameMode.Duel
				&& character.Heart <= 0) {
				return;
			}

			if (GameData.Instance.gameMode != GameMode.Duel && !GameData.Instance.dataUnion.isPlayerStart) {
				return;
			}

			if (TimeManager.Instance.IsPaused || character.State == CharacterState.Dead) {
				return;
			}

			float archerHeight = 2.0f;
			Vector3 fingerPosition= Input.mousePosition;
			float dist= 0;
			// Each touch is handled in turn and fingerPosition is overwritten in world space, so
			// with several touches the last one decides the aim and the slider position.
			// attackFingerId only works as a flag here: 1 while pressed, -1 otherwise.
			for (int i = 0; i < Input.touchCount; ++i) {
				Touch touch= Input.GetTouch(i);
				fingerPosition = ScreenToWorld(touch.position);

				switch (touch.phase) {
				case TouchPhase.Began:
					List<RaycastResult> result = RaycastUIUnderPointer();
					if (result.Count > 0) {
						// A press that starts on a UI object tagged "Button" ends this whole
						// Update, so tapping a button never begins a draw.
						if ("Button" == result [0].gameObject.tag) {
							return;
						}
					}
					// Only one press is tracked at a time, so a second Began while one is held is
					// ignored.
					if (attackFingerId < 0) {
						preTouchPos = fingerPosition;
						attackFingerId = 1;
						isPress= true;

						if (slider != null) {
							slider.value = 0;
							slider.transform.position = new Vector3 (fingerPosition.x, fingerPosition.y + archerHeight, slider.transform.position.z);
							if (isUseEnergyLine) {
								slider.gameObject.SetActive (true);
							}
						}
						Singleton<XJEventManager>.Instance.PostNotification ("StartAttack", this, new EventArgs ());
					}
					break;
				// Each move re-aims from the current finger position and sets attackReady, which
				// both the Ended case and WantsAttack require.
				case TouchPhase.Moved:
					dist= Vector2.Distance(fingerPosition, preTouchPos);
						character.characterPartController.weaponMovePos.gameObject.SetActive(true);
						attackReady = true;
						RotateBowAndArrow(fingerPosition);

						if (character.smallLine != null) {
							float scale= 0.0015f;
							character.smallLine.SetPos(
								character.characterPartController.rightArm.position, shootVector, scale, true, scale, scale * 1.5f);
							character.smallLine.Show();
						}
					break;
				case TouchPhase.Ended:
					attackTimer = 0;

					if (character.smallLine != null) {
						character.smallLine.Hidden();
					}

					// If the selected attack is still cooling down, the release falls back to
					// attack 0, or to none when attack 0 itself is cooling. A release without a
					// prior drag leaves currentAttack as it was.
					if (attackReady && attackFingerId >= 0) {
						if (coolDownTimes [currSelectAttack] > 0) {
							if (currSelectAttack != 0) {
								currentAttack = 0;
							} else {
								currentAttack = -1;
							}
						} else {
							currentAttack = currSelectAttack;
						}
					}

					// Clearing the pressed state lets WantsAttack return true for this release.
					attackFingerId = -1;

					attackAnimationTimer = 0.1f;

					isPress= false;

					if (slider != null) {
						slider.gameObject.SetActive (false);
					}
					Singleton<XJEventManager>.Instance.PostNotification ("EndAttack", this, new EventArgs ());
					break;
				default:
					break;
				}

				// attackTimer counts charge time only while the finger is held, and the clamp caps
				// it at attackTime. For example, attackTime 0.5 and a timer of 0.6 gives 0.5 and a
				// full slider. Ended zeroes the timer, so the fired power comes from the last
				// Moved frame.
				if (isPress) {
					attackTimer += Time.deltaTime;

					attackTimer = Mathf.Clamp (attackTimer, attackTimer, attackTime);

					if (slider != null) {
						slider.value = attackTimer / attackTime;
						slider.transform.position = new Vector3 (fingerPosition.x, fingerPosition.y + archerHeight, slider.transform.position.z);
					}
				}
	
				// While a press is held and no attack is queued, the pre-attack animation plays
				// and the bow follows the finger even on frames without a move.
				if (attackFingerId >= 0 && currentAttack == -1) {
					if (skeletonAnimation != null) {
						skeletonAnimation.AnimationName = "bow_preAttack_L";
					}
					RotateBowAndArrow(fingerPosition);
				}
			}
		}
		public override void FinishAttack()
		{
			// Resets the same fields as the base version without calling it, restores the
			// pre-attack timer and clears the Spine animation name.
			currentAttack = -1;
			attackReady = false;
			animationReady = false;
			isFinishAttack= true;
			preAttackTimer = preAttackLastTime;

			character.FinishedAttack();

			skeletonAnimation.AnimationName= string.Empty;
		}

		/// <summary>
		/// Turns the finger position into shootVector and force, then poses the body, left arm and
		/// right arm to match that aim.
		/// </summary>
		private void RotateBowAndArrow (Vector3 fingerPosition)
		{
			float rotateRatio= 6.0f;
			//计算手指相对于右手的位置
			Vector3 touchDirInRightHandCoodinater = fingerPosition - character.characterPartController.rightArm.position;
			touchDirInRightHandCoodinater = new Vector3 (touchDirInRightHandCoodinater.x, touchDirInRightHandCoodinater.y, 0);

			//得到相对于右手的射击力度值
			if (GameData.Instance.gameMode == GameMode.Obstacle) {
				// Charge time is floored at 0.01 so a zero timer still gives a nonzero vector. For
				// example, attackTimer 0.3 with maxPowerScale 20 gives shootPower 6, or 3 in
				// Obstacle mode.
				shootPower = Mathf.Clamp (attackTimer, 0.01f, attackTimer) * maxPowerScale / 2;
			} else {
				shootPower = Mathf.Clamp (attackTimer, 0.01f, attackTimer) * maxPowerScale;
			}
			shootVector = touchDirInRightHandCoodinater.normalized * shootPower;

			//标准化射击的力量
			// Clamp to the weapon's force range; only length changes, not direction.
			float forece = Mathf.Clamp(shootVector.magnitude, character.WeaponData.minForece, character.WeaponData.maxForece);
			shootVector = shootVector.normalized * forece;
			force = shootVector.magnitude;

			// This z angle is 360 minus the aim angle. Aims more than 70° below horizontal (angle
			// 70..180) are replaced by -70°, and aims more than 80° above it (angle 180..280) by
			// +80°, keeping the force.
			float angle= Quaternion.FromToRotation(shootVector, Vector3.right).eulerAngles.z;
			if (70 < angle && angle < 180) {
				shootVector= Quaternion.Euler(new Vector3(0, 0, -70)) * Vector3.right * force;
			} else if (180 <= angle && angle < 280) {
				shootVector= Quaternion.Euler(new Vector3(0, 0, 80)) * Vector3.right * force;
			}
			if (shootVector.x < 0) {
				shootVector = -shootVector;
				return;
			}

			//计算射击的的角度
			shootAngle = Vector3.Angle (shootVector, Vector3.right);
			shootAngle = shootVector.y > 0 ? shootAngle : -shootAngle;
			float poseAngle= Vector3.Angle (shootVector, Vector3.right);
			poseAngle = shootVector.y >= 0 ? poseAngle : -poseAngle;
			// The body leans by a sixth of the aim angle and the left arm by 1.2 times it, so
			// aiming 30° up tilts the body 5° and the left arm 36°.
			character.characterPartController.body.rotation= Quaternion.Euler(new Vector3(0, 0, poseAngle / rotateRatio));

			character.characterPartController.leftArm.rotation =
				Quaternion.Euler (new Vector3 (0, 0, poseAngle * 1.2f));

			//计算右手的角度
			Vector3 weaponStopPoint = character.characterPartController.weaponStopPos.position;
			Vector3 shootDirInRightGround =
				(weaponStopPoint - character.characterPartController.rightArm.position).normalized;
			Quaternion rotation =
				Quaternion.FromToRotation (character.characterPartController.rightArm.right, shootDirInRightGround);
			character.characterPartController.rightArm.rotation =
				rotation * character.characterPartController.rightArm.rotation
				* Quaternion.Euler (new Vector3(0, 0, -5));
		}


		/// <summary>
		/// Projectile data comes from GameData rather than StrategyGameData as in the base, and
		/// each entry's attack values are set from the weapon's min and max before launch. Delays
		/// add up: segments delayed 0.2 s and 0.3 s fire at 0.2 s and 0.5 s.
		/// </summary>
		protected override IEnumerator LauchProjectile(string[] segmentArray, AttackData attackData)
		{
			for (int i = 0; i < segmentArray.Length; ++i) {
				{
					string projectileId = segmentArray [i];
					ProjectileData						projectileData = GameData.Instance.projectileDataDictionary [
						projectileId];
					projectileData.attackValue= character.WeaponData.minAttackValue;
					projectileData.attackValue2= character.WeaponData.maxAttackValue;

					if (projectileData.delayTime > 0) {
						yield return new WaitForSeconds (projectileData.delayTime);
					}

					if (projectileData.parentShift > 0) {
						character.PushCharacter (projectileData.parentShift, projectileData.parentShiftTime, character.LastFacedDirection);
					}

					Singleton<ParticleManager>.Instance.PlayEffect (projectileData.launchEffectId, character.RightSidesPosition,
						character.transform, character.LastFacedDirection, false);
					// The arrow spawns 2 units ahead of weaponShoot along the shot direction.
					Projectile.CreateProjectile (projectileData, character, 
						character.characterPartController.weaponShoot.position + shootVector.normalized * 2, shootVector, character.LastFacedDirection, attackData);
				}
			}
		}

		void OnEnable()
		{
			Singleton<XJEventManager>.Instance.AddListener ("EnemyDead", new EventHandler(EnemyDead));
		}

		void OnDisable()
		{
			Singleton<XJEventManager>.Instance.RemoveListener("EnemyDead", new EventHandler(EnemyDead));

		}

		void EnemyDead(object sender, EventArgs args)
		{
			// From here on Update returns at once, so input and cooldowns stop.
			isEnd= true;
		}
	}
}
