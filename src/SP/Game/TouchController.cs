/*
 * Routes both drag and swipe gestures from EasyTouch to the same handlers, and turns the end of a
 * gesture into a power and a direction for GameController. The subscriptions are static events, so
 * OnDestroy removes them.
 */
using UnityEngine;
using HedgehogTeam.EasyTouch;

namespace SP.Game
{
    public class TouchController : MonoBehaviour
    {
        public Camera screenCamera;

        public GameController gameControl;

        private Vector3 _centerScreenPoint;
        void Awake()
        {
            addTouchEvents();
            _centerScreenPoint = screenCamera.WorldToScreenPoint(new Vector3(0, 0, 0));
        }


        private void addTouchEvents()
        {
            EasyTouch.On_DragStart += onSwipeStart;
            EasyTouch.On_Drag += onSwipeSustain;
            EasyTouch.On_DragEnd += onSwipeEnd;

            EasyTouch.On_SwipeStart += onSwipeStart;
            EasyTouch.On_Swipe += onSwipeSustain;
            EasyTouch.On_SwipeEnd += onSwipeEnd;
        }

        private void removeTouchEvents()
        {
            EasyTouch.On_DragStart -= onSwipeStart;
            EasyTouch.On_Drag -= onSwipeSustain;
            EasyTouch.On_DragEnd -= onSwipeEnd;

            EasyTouch.On_SwipeStart -= onSwipeStart;
            EasyTouch.On_Swipe -= onSwipeSustain;
            EasyTouch.On_SwipeEnd -= onSwipeEnd;
        }

        void OnDestroy()
        {
            removeTouchEvents();
        }


        void onSwipeStart(Gesture g)
        {

        }

        void onSwipeSustain(Gesture g)
        {

        }

        void onSwipeEnd(Gesture g)
        {
            // Power is swipe length over duration times 6000, capped at 1: 300 over 0.1 seconds
            // gives 0.5, and 1200 over 0.1 seconds gives 2, clamped to 1. A zero or negative
            // horizontal component counts as leftward (-1).
            float fPower = g.swipeLength / (g.actionTime * 6000);

            if (fPower > 1) fPower = 1f;

            int iDirection = g.swipeVector.x > 0 ? 1 : -1;
            gameControl.onSwipeEnd(fPower, iDirection);

        }
    }
}
