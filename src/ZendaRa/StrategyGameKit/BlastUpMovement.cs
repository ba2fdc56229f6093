/*
 * Throws a character upward to a fixed height while it moves sideways at a constant speed. On the
 * first DoMove after control changes, the launch speed is computed from blastHeight and the
 * character's gravity, and the target peak height is recorded. Every call then sets the x velocity
 * from direction and updates the y velocity in MoveInY. Because LosingControl and GainingControl
 * clear jumpStart, the next launch computes both values again.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    public class BlastUpMovement : Movement
    {

        [HideInInspector]
        public float speed;
        [HideInInspector]
        public float blastHeight;

        [HideInInspector]
        public Direction direction;

        protected bool jumpStart = false;

        protected float initialVelocity;
        protected float expectedJumpPeak;

        public override Movement Init(Character character)
        {
            return base.Init(character);
        }

        // Use this for initialization
        void Start()
        {
            // characterState is set here in Start rather than in Init.
            characterState = CharacterState.BeatUp;
        }

        public override bool DoMove()
        {
            if (!jumpStart)
            {
                // Gravity is treated as negative here; e.g. Gravity -20 and blastHeight 5 give
                // sqrt(200), about 14.1 units per second.
                initialVelocity = Mathf.Sqrt(-2 * character.Gravity * blastHeight);

                jumpStart = true;
                // The peak is measured from the height at the moment of launch.
                expectedJumpPeak = character.transform.position.y + blastHeight;
                character.SetVelocityY(initialVelocity);
            }
            MoveInX();
            MoveInY();

            return true;
        }

        protected void MoveInX()
        {
            switch (direction)
            {
                case Direction.Left:
                    character.SetVelocityX(-speed);
                    character.Translate(-speed * TimeManager.FrameTime, 0, false);
                    break;
                case Direction.Right:
                    character.SetVelocityX(speed);
                    character.Translate(speed * TimeManager.FrameTime, 0, false);
                    break;
                default:
                    character.SetVelocityX(0);
                    break;
            }
        }

        protected void MoveInY()
        {
            if (!character.Grounded ||
                character.Velocity.y > 0)
            {
                float deltaHeight = expectedJumpPeak - character.transform.position.y;
                if (character.Velocity.y > 0 && deltaHeight > 0)
                {
                    //With the height remaining,just set the velocity to it can precisely go up to that height.
                    float av = Mathf.Sqrt(-2f * deltaHeight * character.Gravity);
                    // Minimum step per frame, so the rise cannot stall just below the peak; e.g.
                    // FrameTime 0.02 with a velocity of 0.006 moves 0.00012, so the velocity is
                    // raised to 0.05.
                    if (av * TimeManager.FrameTime < 0.001f)
                    {
                        av = 0.001f / TimeManager.FrameTime;
                    }
                    character.SetVelocityY(av);
                }
                else
                {
                    // At or above the peak, or while falling, gravity is added normally each
                    // frame.
                    character.AddVelocity(0, TimeManager.FrameTime * character.Gravity);
                }
            }
            else //grounded
            {
                // On landing the vertical speed is cleared and the state returns to Ground, but a
                // Dead state is kept.
                character.SetVelocityY(0);
                if (character.State != CharacterState.Dead)
                {
                    character.State = CharacterState.Ground;
                }
            }
            character.Translate(0, character.Velocity.y * TimeManager.FrameTime, true);
        }

        public override AnimationState AnimationState
        {
            get { return AnimationState.BLASTUP; }
        }

        public override bool LosingControl()
        {
            jumpStart = false;
            return false;
        }

        public override void GainingControl()
        {
            jumpStart = false;
        }
    }

}
