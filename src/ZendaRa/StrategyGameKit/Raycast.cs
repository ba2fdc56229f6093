/*
 * Raycast helpers for the character collision checks. NoAllocationRaycast exposes the layer mask
 * as a plain property and holds a shared empty hit. NoAllocationSmartcast ties a cast to an IMob
 * and fires one Physics2D ray from WorldPosition along the transform-rotated direction, reaching
 * Length plus LookAhead. Length always reads as 0.33 whatever is assigned, so Character's foot and
 * side distance maths works against that fixed length.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    public class NoAllocationRaycast : BasicRaycast
    {
        public static RaycastHit2D EmptyRaycastHit = new RaycastHit2D();

        public override int LayerMask
        {
            get
            {
                return layerMask;
            }
            set
            {
                layerMask = value;
            }
        }
    }

    /// <summary>
    /// 将IMob转换为Raycast
    /// </summary>
    public class NoAllocationSmartcast : NoAllocationRaycast, IRaycastColliderWithIMob
    {
        protected const float minFeetLength = 0.33f;

        protected IMob character;

        public IMob Mob
        {
            get { return character; }
            set { character = value; }
        }

        public override float Length
        {
            get
            {
                return minFeetLength;
            }
            set
            {
                length = value;
            }
        }

        public override RaycastHit2D GetRaycastHit()
        {
            // A disabled cast returns the default hit, whose collider is null, so callers treat it
            // as a miss.
            if (Disabled)
                return EmptyRaycastHit;

            Vector2 start = WorldPosition;
            Vector3 dir = Transform.rotation * GetDirection();
            float distance = Length + LookAhead;

            return Physics2D.Raycast(start, dir, distance, LayerMask);
        }
    }

    #region MyRaycastType 扩展
    public static class MyRaycastTypeExtensions
    {
        /// <summary>
        /// 判断是否包含该类型
        /// </summary>
        public static bool Contains(this MyRaycastType container, MyRaycastType type)
        {
            // True only when every bit set in type is also set in container.
            if ((container & type) == type)
                return true;

            return false;
        }
    }
    #endregion
}
