/*
 * Drives an enemy archer in Duel mode. When its cooldown runs out, WantsAttack aims once through
 * SetShoot. Update then holds a prepare pose for 1.1 s of skeleton time while turning the body
 * toward that aim, after which WantsAttack returns true. Attack fires only while the duel is in
 * EnemyReady and restarts the cooldown, and FinishAttack clears the flags so the cycle can repeat.
 * Accuracy comes from the NPC's precision, and the shot follows a ballistic arc under Physics2D
 * gravity at a fixed speed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Spine;
using Spine.Unity;

namespace ZendaRa.StrategyGameKit {

	public class ArcherNewAIAttack : Attacks {
		private float prepareAnimationTimer;
		private float prepareAnimationTime;
		private float attackAnimationTimer;

		public float speed= 60;

		int currSelectAttack= 0;
		bool isStartAttack= false;
		public Vector3 rightArmOrgPos;

		private Character mainCharacter;

		private float currPrecision;

		/// <summary>
		/// Every attack reports Attack_0 instead of the attack data's own animation.
		/// </summary>
		public override AnimationState AnimationState {
			get {
				if (currentAttack != -1) {
					return AnimationState.Attack_0;
				}
				return character.defaultAnimationState;
			}
		}

		private Vector3 wantsAttackDir;

		private bool isStartPrepareAttack= false;

		private bool isStartWillAttack= false;

		public override Movement Init(Character character) {
			Movement result = base.Init(character);
			// Outside Duel mode the component turns itself off, and WantsAttack then returns
			// false.
			if (GameData.Instance.gameMode != GameMode.Duel) {
				this.enabled = false;
			}

			attacks = new List<AttackData>();

			string[] attackIds = new string[] {"1002"};
			for(int i= 0; i < attackIds.Length; ++i)
			{
				if(GameData.Instance.attackDataDictionary.ContainsKey(attackIds[i]))
				{
					AttackData attackData = GameData.Instance.attackDataDictionary[attackIds[i]];
					attacks.Add(attackData);
				}
			}

			coolDownTimes = new float[attacks.Count];
			for (int i = 0; i < coolDownTimes.Length; i++) {
				// Unlike the player archer, cooldowns start full, so the first shot comes one
				// coolDownTime after Init.
				coolDownTimes[i] = attacks[i].coolDownTime;
			}

			currentAttack = 0;

			mainCharacter = GameData.Instance.dataUnion.mainCharacter;
			// Precision is truncated to a whole number and used in SetShoot as a percent chance to
			// aim true.
			currPrecision = (int)character.NpcData.precision;

			StopAllCoroutines();

			prepareAnimationTime = 1.1f;
			prepareAnimationTimer = prepareAnimationTime;
			// The skeleton's timeScale scales the prepare timer and the body turn, and Update
			// pauses when it is near zero.
			skelton = GetComponentInChildren<SkeletonAnimation> ();
			return result;
		}

		public override bool WantsAttack() {
			if (!enabled) {
				return false;
			}

			if (character.Blood <= 0) {
				return false;
			}

			// Preparation starts once per cycle: SetShoot aims and isStartPrepareAttack is set.
			// This returns true only after Update has counted down the prepare time and set
			// isStartAttack.
			if (currentAttack >= 0 && coolDownTimes[currentAttack] <= 0) {
				if (!isStartPrepareAttack) {
					SetShoot ();
					isStartPrepareAttack = true;
				}
				if (isStartAttack) {
					return true;
				}
			}

			// With no attack chosen, attack 0's cooldown decides, and currentAttack becomes 0 only
			// when the shot is actually ready.
			if (currentAttack == -1 && coolDownTimes[0] <= 0) {
				if (!isStartPrepareAttack) {
					isStartPrepareAttack = true;
					SetShoot ();
				}
				if (isStartAttack) {
					currentAttack = 0;
					return true;
				}
			}
			return false;
		}

		public override void FinishAttack()
		{
			base.FinishAttack();
			// Puts the character back on Ground and hands the body bone back to the animation
			// (Follow), undoing the Override set when preparation began.
			character.State = CharacterState.Ground;
			isStartAttack = false;
			isStartPrepareAttack = false;
			prepareAnimationTimer = prepareAnimationTime;
			isStartWillAttack = false;

			character.characterPartController.bodyBone.mode = SkeletonUtilityBone.Mode.Follow;
		}

		private SkeletonAnimation skelton;

		public override void Attack() {
			// Outside the enemy's turn Attack does nothing, so the cooldown is not restarted
			// either.
			if (GameData.Instance.gameMode == GameMode.Duel
				&& GameData.Instance.dataUnion.duelState.state != DuelStateEnum.EnemyReady) {
				return;
			}
			base.Attack();
			if (coolDownTimes != null && currentAttack != -1) {
				coolDownTimes [currentAttack] = attacks [currentAttack].coolDownTime;
			}
		}

		//设置弓箭方向（用于AI)
		void SetShoot () {
			// The target point is 0.75 units above the player's head.
			Vector3 mainCharacterShoulderPositon = 
				mainCharacter.characterPartController.head.position + new Vector3 (0, 0.75f, 0);
			Vector3 footPosition = mainCharacter.characterPartController.leftFoot.position;
			Vector3 weaponPosition = character.characterPartController.weaponShoot.position;

			int precision= (int)currPrecision;
			// Random.Range with int arguments returns 0..99, so a miss happens when the roll
			// reaches precision. With precision 70, rolls 70..99 miss, which is 30% of shots, and
			// each miss lifts the target by 0.5 to 7.5 units.
			float preRand = UnityEngine.Random.Range(0, 100);
			if ( preRand >= precision) {
				int randIndex= UnityEngine.Random.Range(0, 2);
				float randShift= UnityEngine.Random.Range(0.5f, 7.5f);
				mainCharacterShoulderPositon += new Vector3 (0, randShift, 0);
			}

			Vector3 weaponDir= Vector3.left;
			float gravity= UnityEngine.Physics2D.gravity.y;

			// L is the horizontal and h the vertical distance from target to weapon, and a =
			// g·L/(2·speed²). The tangent u of the launch angle below the left axis solves a·u² −
			// u + a + h/L = 0. The minus root is the flatter arc; for very fast shots (a near 0),
			// u tends to h/L, a straight line at the target.
			float length= weaponPosition.x - mainCharacterShoulderPositon.x;
			float height= weaponPosition.y - mainCharacterShoulderPositon.y;

			float a= gravity * length / (2.0f * speed * speed);
			float tanA= (1 - Mathf.Sqrt(1 - 4.0f * a * (a + height / length))) / (2.0f * a);

			float angle= Mathf.Rad2Deg * Mathf.Atan(tanA);

			Vector3 shootDir= Quaternion.Euler(new Vector3(0, 0, angle)) * weaponDir;
			wantsAttackDir= new Vector3 (shootDir.x, shootDir.y, 0);
			// A negative root term (target out of reach at this speed) makes tanA NaN; the bow and
			// the shot then point straight left, the shot at full speed.
			if (float.IsNaN(tanA)) {
				Debug.Log("怪物给定攻击速度超出了范围");
				wantsAttackDir= weaponDir;
				shootVector= weaponDir * speed;
			} else {
				shootVector= shootDir  * speed;
			}
		}

		// Update is called once per frame
		void Update () {
			if (GameData.Instance.gameMode == GameMode.Duel
				&& GameData.Instance.dataUnion.duelState.state != DuelStateEnum.EnemyReady) {
				return;
			}

			if (GameData.Instance.gameMode == GameMode.Duel
				&& character.Heart <= 0) {
				return;
			}

			// A near-frozen skeleton stops everything here, cooldowns included.
			if (skelton.timeScale <= 0.001f) {
				return;
			}

			if (coolDownTimes != null) {
				for (int i = 0; i < coolDownTimes.Length; i++) {
					if (coolDownTimes [i] > 0) {
						coolDownTimes [i] -= Time.deltaTime;
					}
				}
			}

			if (TimeManager.Instance.IsPaused || character.State == CharacterState.Dead) {
				return;
			}

			// On the first frame after WantsAttack starts preparation, the state becomes
			// PrepareAttack and the body bone is set to Override so the script's rotation wins
			// over the animation.
			if (isStartPrepareAttack && !isStartWillAttack) {
				isStartWillAttack = true;
				character.State = CharacterState.PrepareAttack;
				character.characterPartController.bodyBone.mode = SkeletonUtilityBone.Mode.Override;
			}

			if (isStartWillAttack) {
				RotateBowAndArrow ();
				if (prepareAnimationTimer > 0) {
					// The timer drains in skeleton time, so a timeScale of 0.5 stretches the 1.1 s
					// of preparation to 2.2 s.
					prepareAnimationTimer -= Time.deltaTime * skelton.timeScale;
					if (prepareAnimationTimer <= 0) {
						isStartAttack = true;
					}
				}
			}
		}

		public float bodyAngle = 0;
		public float rightArmAngle = 0;

		private void RotateBowAndArrow () {
			// bodyAngle adds an extra tilt on top of the aim while preparing; once the shot is
			// ready it is zeroed so the body lines up exactly with the aim.
			if (this.isStartAttack) {
				bodyAngle= 0;
			}
			//计算弓箭的角度
			Quaternion shootDirrestion = Quaternion.FromToRotation(Vector3.left, wantsAttackDir);

			//弓身方向
			Quaternion waistGround = shootDirrestion * Quaternion.Euler(0, 0, bodyAngle);
			if (character.characterPartController.body != null) {
				// Eases toward the aim each frame instead of snapping, at a rate of 8 per second
				// scaled by skeleton time.
				character.characterPartController.body.rotation = Quaternion.Lerp(
					character.characterPartController.body.rotation,
					waistGround, 
					Time.deltaTime * 8.0f * skelton.timeScale);
			}
		}

		/// <summary>
		/// Same segment loop as the base, but ids are read from GameData and the arrow starts
		/// exactly at weaponShoot with the velocity computed in SetShoot.
		/// </summary>
		protected override IEnumerator LauchProjectile(string[] segmentArray, AttackData attackData)
		{
			for (int i = 0; i < segmentArray.Length; ++i) {
				{
					string projectileId = segmentArray [i];
					ProjectileData						projectileData = GameData.Instance.projectileDataDictionary [
						projectileId];

					if (projectileData.delayTime > 0) {
						yield return new WaitForSeconds (projectileData.delayTime);
					}

					if (projectileData.parentShift > 0) {
						character.PushCharacter (projectileData.parentShift, projectileData.parentShiftTime, character.LastFacedDirection);
					}

					Singleton<ParticleManager>.Instance.PlayEffect (projectileData.launchEffectId, character.RightSidesPosition,
						character.transform, character.LastFacedDirection, false);
					Projectile.CreateProjectile (projectileData, character, 
						character.characterPartController.weaponShoot.position, shootVector, character.LastFacedDirection, attackData);
				}
			}
		}
	}
}
