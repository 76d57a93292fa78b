using System.Collections.Generic;
using UnityEngine;

namespace CAnimationFramework.CAction
{
    /// <summary>
    /// Ticks every running action set. Created on first use on its own object that is kept
    /// across scene loads.
    /// Time per tick:
    /// - FPSDependant: one animation frame, 1 / frame rate (30 unless SetAnimationFrameRate says
    ///   otherwise), scaled by Time.timeScale, so 0 stops them; a FixedUpdate set takes one such
    ///   frame per fixed step.
    /// - FPSIndependant: Time.unscaledDeltaTime, so they run while paused (a FixedUpdate set: the
    ///   fixed step).
    /// Sets run by a callback during a tick get their first tick on the next one.
    /// </summary>
    public class CSharedActionsHandler : MonoBehaviour
    {
        static private CSharedActionsHandler mInstance = null;

        private List<CActionSet> mActionSets = new List<CActionSet>();
        private int miFrameRate = 30;

        static public CSharedActionsHandler Instance
        {
            get
            {
                if (mInstance == null)
                {
                    GameObject tGo = new GameObject();
                    tGo.name = "CSharedActionsHandler";
                    mInstance = tGo.AddComponent<CSharedActionsHandler>();
                    DontDestroyOnLoad(tGo);
                }
                return mInstance;
            }
        }


        /// <summary>
        /// Frames per second that FPSDependant sets assume; values below 1 are ignored.
        /// </summary>
        public void SetAnimationFrameRate(int frameRate)
        {
            if (frameRate > 0)
            {
                miFrameRate = frameRate;
            }
        }


        /// <summary>
        /// Starts a set: its main action runs now and is ticked from the next tick on. A set that
        /// is already running, or has ended, is left as it is.
        /// </summary>
        public void RunActionSet(CActionSet actionSet)
        {
            if (actionSet == null || actionSet.IsEnded || mActionSets.Contains(actionSet))
            {
                return;
            }

            mActionSets.Add(actionSet);
            actionSet.start();
        }


        /// <summary>
        /// Removes a set where it is; nothing of it is called, not even its callback.
        /// </summary>
        public void StopActionSet(CActionSet actionSet)
        {
            if (actionSet == null)
            {
                return;
            }

            mActionSets.Remove(actionSet);
            actionSet.stop();
        }


        internal void removeActionSet(CActionSet actionSet)
        {
            mActionSets.Remove(actionSet);
        }


        void Update()
        {
            tickActionSets(eActionUpdateMode.Update);
        }


        void FixedUpdate()
        {
            tickActionSets(eActionUpdateMode.FixedUpdate);
        }


        private void tickActionSets(eActionUpdateMode peUpdateMode)
        {
            if (mActionSets.Count == 0)
            {
                return;
            }

            // A copy, because callbacks run, stop and skip sets while this goes through them.
            CActionSet[] laActionSets = mActionSets.ToArray();
            for (int i = 0; i < laActionSets.Length; i++)
            {
                CActionSet lActionSet = laActionSets[i];
                if (lActionSet.UpdateMode != peUpdateMode || lActionSet.IsEnded)
                {
                    continue;
                }
                lActionSet.tick(getDeltaFor(lActionSet));
            }
        }


        private float getDeltaFor(CActionSet pActionSet)
        {
            if (pActionSet.TimeMode == eActionTimeMode.FPSDependant)
            {
                return Time.timeScale / miFrameRate;
            }
            if (pActionSet.UpdateMode == eActionUpdateMode.FixedUpdate)
            {
                return Time.fixedDeltaTime;
            }
            return Time.unscaledDeltaTime;
        }
    }
}
