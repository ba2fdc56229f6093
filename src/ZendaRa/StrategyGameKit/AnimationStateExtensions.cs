/*
 * Caches every AnimationState name by its integer value once, so AsString is a dictionary lookup
 * instead of an Enum.GetName call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    public static class AnimationStateExtensions
    {
        private static Dictionary<int, string> animationStatesAsStrings;

        static AnimationStateExtensions()
        {
            animationStatesAsStrings = new Dictionary<int, string>();

            foreach (AnimationState animationState in Enum.GetValues(typeof(AnimationState)))
            {
                // Add throws on a repeated key, so two members that share a number make this type
                // fail to initialise.
                animationStatesAsStrings.Add((int)animationState, Enum.GetName(typeof(AnimationState),animationState));
            }
        }

        public static string AsString(this AnimationState state)
        {
            return animationStatesAsStrings[(int)state];
        }

    }
}
