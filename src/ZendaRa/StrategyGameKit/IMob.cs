/*
 * Describes a movable character that movement and animation code can read and drive: its facing,
 * its current and previous velocity, whether it is grounded, and an event for AnimationState
 * changes.
 */
using System;
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    public interface IMob
    {
        AnimationState AnimationState { get; }
        int FacingDirection { get; }
        int LastFacedDirection { get; }
        Vector2 Velocity { get; }
        Vector2 PreviousVelocity { get; }
        bool Grounded { get; }

        void SetVelocityX(float x);
        void SetVelocityY(float y);
        void Translate(float x, float y, bool applyYTransformsInWorldSpace);

        event EventHandler<AnimationEventArgs> ChangeAnimationState;
    }
}
