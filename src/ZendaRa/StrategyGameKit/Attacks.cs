/*
 * Base for attack movements: it keeps the AttackData list, one cooldown per entry, the active
 * attack index and the ready flags. Init leaves the list empty, so subclasses fill attacks and
 * coolDownTimes. WantsAttack picks an attack, Attack runs it through DoAttack, and FinishAttack
 * resets the state. DoAttack splits the attack's segments string on '|' and starts coroutines that
 * spawn each damage box or projectile in order, waiting out each segment's delay first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Spine.Unity;
using Spine;

namespace ZendaRa.StrategyGameKit {

	public class Attacks : Movement {
		protected int basicAtttackIndex;
		public List<AttackData> attacks;
		protected bool attackReady;
		protected bool animationReady;
		protected int currentAttack;
		protected int attackFingerId;
		public const float MaxXGap = 1.0f;
		public const float MaxScreenBoundGap = 0.2f;
		protected float[] coolDownTimes;                  //冷却时间
		public const float ForceFractor = 5.0f;
		protected float force;
		protected Vector3 shootVector;

		public float attackTime;
		public float attackTimer= 0;
		public float maxPowerScale;
		public float shootAngle= 0;
		public float shootPower= 0;

		public int AttackFingerId {
			get {
				return attackFingerId;
			}
		}

		public float[] CoolDownTimes {
			get {
				return coolDownTimes;
			}
		}

		/// <summary>
		/// Falls back to the character's default animation when no attack is active, so attacks is
		/// read only while currentAttack is a real index.
		/// </summary>
		public override AnimationState AnimationState {
			get {
				if (currentAttack != -1) {
					return attacks [currentAttack].animation;
				}
				return character.defaultAnimationState;
			}
		}

		public virtual AttackData CurrentAttackData {
			get {
				if (currentAttack != -1) {
					return attacks [currentAttack];
				}
				return null;
			}
		}
		
		/// <summary>
		/// Resets to idle. The list is new and empty, so the cooldown array has length 0 and the
		/// loop does nothing until a subclass rebuilds both.
		/// </summary>
		public override Movement Init(Character character)
		{
			//initialize variables.
			base.Init (character);
			attackFingerId = -1;
			currentAttack = -1;
			attackReady = false;
			animationReady = false;

			attacks = new List<AttackData>();
		
			coolDownTimes = new float[attacks.Count];
			for (int i = 0; i < coolDownTimes.Length; i++) {
				coolDownTimes[i] = attacks [i].coolDownTime;
				if (attacks [i].startActive) {
					coolDownTimes [i] = 0;
				} else {
					coolDownTimes [i] = coolDownTimes [i];
				}
			}
			currentAttack = -1;

			return this;
		}
		
		/// <summary>
		/// Picks the first attack in list order that is off cooldown and active, and only when a
		/// shot is ready, no press is held and the animation is ready. For example, with cooldowns
		/// [1.2, 0], attack 1 is chosen.
		/// </summary>
		public virtual bool WantsAttack() {
			if (!enabled) {
				return false;
			}

			for (int i = 0; i < attacks.Count; i++) {
				if (coolDownTimes[i] <= 0 && attacks[i].isActive && attackReady && attackFingerId == -1 && animationReady) {
					currentAttack = i;
					return true;
				}
			}
			return false;
		}

		public virtual void ReadyAttack()
		{
		}

		public virtual void Attack() {

			// Stopping all coroutines first cancels any segments of the previous attack that are
			// still waiting on their delay.
			StopAllCoroutines();
			DoAttack(attacks[currentAttack]);
		}

		public virtual void FinishAttack()
		{
			if (coolDownTimes != null && currentAttack != -1) {
				coolDownTimes [currentAttack] = coolDownTimes [currentAttack];
			}
			
			currentAttack = -1;
			attackReady = false;
			animationReady = false;
			character.FinishedAttack();
		}

		protected Vector3 ScreenToWorld (Vector3 screenPosition) {
			// ScreenToWorldPoint takes z as the depth from the camera, so screen points land on
			// the plane at CameraDistance.
			screenPosition.z = CameraMove.Instance.CameraDistance;//务必设置与摄像机的距离
			return CameraMove.Instance.MainCamera.ScreenToWorldPoint (screenPosition);
		}

		public bool IsAttacking()
		{
			// -1 means no press is being tracked.
			if (attackFingerId == -1) {
				return false;
			} else {
				return true;
			}
		}
		
		protected virtual void DoAttack(AttackData attackData) {
			switch (attackData.attackType) {
			case AttackType.NormalAttack:
				break;
			case AttackType.MultipleAttack:
				break;
			case AttackType.Skill:
				break;
			case AttackType.PassiveAttack:
				// Passive attacks finish at once through the character's attack component, but
				// their segments are still launched below.
				character.Attacks.FinishAttack();
				break;
			}

			// Each '|'-separated piece is an id looked up in the matching dictionary, so "p1|p2"
			// launches two items in order.
			string[] segmentArray = attackData.segments.Split('|');
			switch (attackData.propType) {
			case PropType.DamageBox:
				// Boxes and their effects run as two coroutines with separate delays (delayTime
				// and effectDelayTime), so an effect can lead or trail its hit.
				StartCoroutine (LauchDamageBox (segmentArray));
				StartCoroutine (PlayDamageBoxParticle (segmentArray));
				break;
			case PropType.Projectile:
				StartCoroutine(LauchProjectile(segmentArray, attackData));
				break;
			}
		}

		protected virtual IEnumerator LauchDamageBox(string[] segmentArray)
		{
			for (int i = 0; i < segmentArray.Length; ++i) {
				{
					string damageBoxId = segmentArray [i];
					DamageBoxData			damageBoxData = StrategyGameData.Instance.attackDataConfig.damageBoxDataDictionary [
						damageBoxId];

					// Delays add up because each is awaited in turn: 0.2 s and 0.3 s give spawns
					// at 0.2 s and 0.5 s.
					if (damageBoxData.delayTime > 0) {
						yield return new WaitForSeconds (damageBoxData.delayTime);
					}

					if (damageBoxData.parentShift > 0) {
						character.PushCharacter (damageBoxData.parentShift, damageBoxData.parentShiftTime, character.LastFacedDirection);
					}

					DamageBox.CreateDamageBox (damageBoxData, character, character.RightSidesPosition, character.LastFacedDirection, Vector3.zero);
				}
			}
		}

		//播放爆炸攻击的特效
		protected virtual IEnumerator PlayDamageBoxParticle(string[] segmentArray)
		{
			for (int i = 0; i < segmentArray.Length; ++i) {
				{
					string damageBoxId = segmentArray [i];
					DamageBoxData			damageBoxData = StrategyGameData.Instance.attackDataConfig.damageBoxDataDictionary [
						damageBoxId];
					
					if (damageBoxData.effectDelayTime > 0) {
						yield return new WaitForSeconds (damageBoxData.effectDelayTime);
					}
					
					Singleton<ParticleManager>.Instance.PlayEffect (damageBoxData.effectId, character.RightSidesPosition,
						character.transform, character.LastFacedDirection, false);
				}
			}
		}
		
		protected virtual IEnumerator LauchProjectile(string[] segmentArray, AttackData attackData)
		{
			for (int i = 0; i < segmentArray.Length; ++i) {
				{
					string projectileId = segmentArray [i];
					ProjectileData						projectileData = StrategyGameData.Instance.attackDataConfig.projectileDataDictionary [
						projectileId];

					if (projectileData.delayTime > 0) {
						yield return new WaitForSeconds (projectileData.delayTime);
					}

					if (projectileData.parentShift > 0) {
						character.PushCharacter (projectileData.parentShift, projectileData.parentShiftTime, character.LastFacedDirection);
					}

					Singleton<ParticleManager>.Instance.PlayEffect (projectileData.launchEffectId, character.RightSidesPosition,
						character.transform, character.LastFacedDirection, false);
					// Base projectiles spawn at this component's transform and use the shootVector
					// left by a subclass.
					Projectile.CreateProjectile (projectileData, character, this.transform.position, shootVector, character.LastFacedDirection, attackData);
				}
			}
		}
	}
}
