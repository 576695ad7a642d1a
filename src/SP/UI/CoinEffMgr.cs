/*
 * Plays coin and spin effects: a coin animation with sound that refreshes the coin display one
 * second later, the fever-start particles, and speed tiers that switch which spin effect and side
 * effect are visible. SetSpinEff is driven by spin speed and keeps the last tier in iPreEffIdx2,
 * so objects are toggled only when the tier changes. SetSpinnerEff separately replaces three
 * particle objects under a given base and leaves them inactive.
 */
using UnityEngine;
using System.Collections;
using ELNOVO.util;

namespace SP.UI
{
    public class CoinEffMgr : MonoBehaviour
    {
        //----------------------------------------
        public static CoinEffMgr Inst;
        public GameObject gEff;
        /// <summary>
        /// Three particle objects owned here, destroyed and reloaded on each SetSpinnerEff call.
        /// </summary>
        GameObject[] gSpinEff;
        /// <summary>
        /// Five tiered spin effects, indexed by the tier SetSpinEff computes.
        /// </summary>
        public GameObject[] gSpinEff2;
        public GameObject gEffSide;
        public GameObject gEffSide_F;
        public GameObject gEffFeverStart;

        /// <summary>
        /// Current and previous tier; -1 means no tier, and both start at -1 in Awake.
        /// </summary>
        int iEffIdx2, iPreEffIdx2;

        public SP.Game.UiController uicontroller;
        //----------------------------------------
        void Awake()
        {
            Inst = this;

            iEffIdx2 = -1;
            iPreEffIdx2 = -1;
        }

        //----------------------------------------
        public void StartFeverEff()
        {
            gEffFeverStart.SetActive(true);

            // Without arguments, GetComponentsInChildren skips inactive children, so only active
            // particle systems under the object are played.
            ParticleSystem[] particles = gEffFeverStart.GetComponentsInChildren<ParticleSystem>();
            for(int i = 0; i < particles.Length; i++)
            {
                particles[i].Play(true);
            }
        }

        //----------------------------------------
        public void StartEff()
        {
            gEff.SetActive(true);
            // Passing normalized time 0 restarts the animation from its start even if it is still
            // running.
            gEff.GetComponent<Animator>().Play("Ani_Coin", -1, 0);
            ELNOVO.Manager.SoundMgr.Inst.PlaySFX(ELNOVO.Global.SOUND.SFX_COIN);
            // The coin count is refreshed one second later, after the animation has played for
            // that long.
            StartCoroutine("EndEff");
        }

        //----------------------------------------
        IEnumerator EndEff()
        {
            yield return new WaitForSeconds(1);
            uicontroller.SetCoin();
        }

        //----------------------------------------
        public void SetSpinnerEff(GameObject gBase)
        {

            // The previous three objects are destroyed first, so repeated calls do not pile up
            // copies under old bases.
            if (gSpinEff != null)
            {
                for (int i = 0; i < gSpinEff.Length; i++)
                {
                    Destroy(gSpinEff[i]);
                }
                gSpinEff = null;
            }
            gSpinEff = new GameObject[3];
            gSpinEff[0] = ELNOVO.util.Utils.LoadPrefab(gBase, "Spinner_Particle500", new Vector3(0, 0, 0));
            gSpinEff[1] = ELNOVO.util.Utils.LoadPrefab(gBase, "Spinner_Particle750", new Vector3(0, 0, 0));
            gSpinEff[2] = ELNOVO.util.Utils.LoadPrefab(gBase, "Spinner_Particle1000", new Vector3(0, 0, 0));
            for (int i = 0; i < 3; i++)
            {
                gSpinEff[i].SetActive(false);
            }

        }

        //----------------------------------------
        public void SetSpinEff(float fSpeed)
        {
            // Speed 57 gives 57 / 20 = 2, minus 1, which is tier 1; below 20 the result is -1, no
            // tier, and 100 or more is capped at tier 4.
            iEffIdx2 = ((int)(fSpeed) / 20) - 1;
            if (iEffIdx2 > 4)
            {
                iEffIdx2 = 4;
            }

            // Nothing changes while the tier stays the same, so steady speed toggles nothing; a
            // change of bFever alone swaps the side effect only at the next tier change.
            if (iPreEffIdx2 != iEffIdx2)
            {
                for(int i = 0; i < 5; i++)
                {
                    gSpinEff2[i].SetActive(false);
                }
                if (iEffIdx2 > -1)
                {
                    gSpinEff2[iEffIdx2].SetActive(true);
                }

                // Side effect comes on from tier 3 (speed 80 and up), in the version matching the
                // current fever state; below it both versions go off, as the fever state may have
                // changed while one was on.
                if(iEffIdx2 >= 3)
                {
                    if (ELNOVO.Global.GLOBAL.bFever)
                    {
                        if (!gEffSide_F.activeSelf)
                        {
                            gEffSide_F.SetActive(true);
                        }
                    }
                    else
                    {
                        if (!gEffSide.activeSelf)
                        {
                            gEffSide.SetActive(true);
                        }
                    }
                }else
                {
                    if (gEffSide_F.activeSelf)
                    {
                        gEffSide_F.SetActive(false);
                    }
                    if (gEffSide.activeSelf)
                    {
                        gEffSide.SetActive(false);
                    }
                }

            }

            // The tier is stored even when unchanged, so the next call compares against the latest
            // speed.
            iPreEffIdx2 = iEffIdx2;
        }



    }
}
