// Replacement for EasyTouch (HedgehogTeam.EasyTouch): its static gesture events and Gesture. There is
// no touch screen: the start's swipe command calls Swipe, which raises the swipe events.
using System;
using UnityEngine;

namespace HedgehogTeam.EasyTouch
{
    public class Gesture
    {
        /// <summary>Length of the swipe in pixels.</summary>
        public float swipeLength;
        /// <summary>Duration of the gesture in seconds.</summary>
        public float actionTime;
        public Vector2 swipeVector;
    }

    public class EasyTouch
    {
        public static event Action<Gesture> On_DragStart, On_Drag, On_DragEnd;
        public static event Action<Gesture> On_SwipeStart, On_Swipe, On_SwipeEnd;

        /// <summary>A swipe to the right of that many pixels over that many seconds.</summary>
        public static void Swipe(float pixels, float seconds)
        {
            var g = new Gesture { swipeLength = pixels, actionTime = seconds, swipeVector = new Vector2(pixels, 0) };
            if (On_SwipeStart != null) On_SwipeStart(g);
            if (On_Swipe != null) On_Swipe(g);
            if (On_SwipeEnd != null) On_SwipeEnd(g);
        }
    }
}
