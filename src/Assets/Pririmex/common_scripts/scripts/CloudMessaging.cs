/*
 * Unity component that only writes debug log lines when it wakes and whenever the application is
 * paused or resumed.
 */
using UnityEngine;
using System;
using UnityEngine.Events;

namespace Pririmex
{
    using DateTime = System.DateTime;

    public class CloudMessaging : MonoBehaviour
    {
        private void Awake()
        {
            Debug.Log("[CloudMessaging] Awake start");
            Debug.Log("[CloudMessaging] Awake end");
        }

        /// <summary>
        /// Unity passes true when the app goes to the background and false when it comes back.
        /// </summary>
        void OnApplicationPause(bool pauseStatus)
        {
            Debug.Log("OnApplicationPause pauseStatus=" + pauseStatus);
        }
    }
}
