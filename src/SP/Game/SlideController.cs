/*
 * Keeps the blocker object hidden from the moment the scene starts.
 */
using UnityEngine;
using ELNOVO.Manager;

namespace SP.Game
{
    public class SlideController : MonoBehaviour
    {

        public GameObject gBlocker;

        void Awake()
        {
            gBlocker.SetActive(false);
        }

    }
}
