using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// A ray from Transform's position shifted by Extent, along the side given by RaycastType
    /// and turned with Transform, Length plus LookAhead long.
    /// </summary>
    public class BasicRaycast
    {
        protected int layerMask;
        protected float length;

        public bool Disabled { get; set; }

        public Transform Transform { get; set; }

        public Vector3 Extent { get; set; }

        public float LookAhead { get; set; }

        public MyRaycastType RaycastType { get; set; }

        public virtual int LayerMask
        {
            get { return layerMask; }
            set { layerMask = value; }
        }

        public virtual float Length
        {
            get { return length; }
            set { length = value; }
        }

        public Vector2 WorldPosition
        {
            get { return Transform.position + Transform.rotation * Extent; }
        }

        /// <summary>
        /// Unit direction of the side in local space; NONE and combined types give zero.
        /// </summary>
        public Vector3 GetDirection()
        {
            switch (RaycastType)
            {
                case MyRaycastType.SIDE_LEFT:
                    return Vector3.left;
                case MyRaycastType.SIDE_RIGHT:
                    return Vector3.right;
                case MyRaycastType.FOOT:
                    return Vector3.down;
                case MyRaycastType.HEAD:
                    return Vector3.up;
            }
            return Vector3.zero;
        }

        public virtual RaycastHit2D GetRaycastHit()
        {
            return Physics2D.Raycast(WorldPosition, Transform.rotation * GetDirection(), Length + LookAhead, LayerMask);
        }
    }
}
