/*
 * Frame-driven cooldown timers. Each CD registers with the CoolDownManager singleton when
 * constructed and removes itself on Dispose. The manager's Update counts down every CD whose IsCD
 * is false.
 */
using System;
using System.Collections.Generic;
using QFramework;
using UnityEngine;

namespace CR
{
    [AddComponentMenu("")]
    public class CoolDownManager : MonoSingleton<CoolDownManager>
    {
        private List<CD> mCDs = new List<CD>();
        /// <summary>
        /// Each frame, deltaTime is subtracted from every running timer. Once time drops below
        /// zero, IsCD is set to true, which also resets time to the full length. Example: with a
        /// length of 2 and 0.5-second frames, time reaches 0 after four frames, still not below
        /// zero, and turns ready on the fifth frame at -0.5.
        /// </summary>
        void Update()
        {
            foreach (CD cd in mCDs)
            {
                if (!cd.IsCD)
                {
                    cd.time -= Time.deltaTime;
                    if (cd.time < 0f)
                        cd.IsCD = true;
                }
            }
        }

        public void AddCD(CD cd)
        {
            mCDs.Add(cd);
        }

        public void RemoveCD(CD cd)
        {
            mCDs.Remove(cd);
        }
    }


    [Serializable]
    public class CD : IDisposable
    {
        public float time;             //总CD

        private float cd;
        private bool isCD;

        /// <summary>
        /// true means the timer is not counting down. Any assignment made while a countdown runs
        /// first resets time to the full length, so setting false mid-countdown restarts it.
        /// </summary>
        public bool IsCD
        {
            get { return isCD; }
            set
            {
                if (!isCD)
                    time = cd;
                isCD = value;
            }
        }

        /// <summary>
        /// A new CD starts with IsCD true and time at the full length. Construction requires the
        /// CoolDownManager instance.
        /// </summary>
        public CD(float time)
        {
            this.time = cd = time;
            this.isCD = true;

            MonoSingleton<CoolDownManager>.Instance.AddCD(this);
        }

        public void Dispose()
        {
            MonoSingleton<CoolDownManager>.Instance.RemoveCD(this);
        }
    }
}
