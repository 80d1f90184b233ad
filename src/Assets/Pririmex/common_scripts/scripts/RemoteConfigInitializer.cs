/*
 * Declares a string-carrying UnityEvent and a component whose Fetch only writes log lines. The
 * completion handler reports a fetch task's outcome through the log alone and does not raise
 * fetchCompleteEvent.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using System.Threading.Tasks;

namespace Pririmex
{
    /// <summary>
    /// Serializable so a string-argument listener can be wired up in the Inspector.
    /// </summary>
    [Serializable]
    public class RemoteConfigEvent : UnityEvent<string>
    {
    }

    public class RemoteConfigInitializer : MonoBehaviour
    {
        //. ロード完了時通知イベント
        public RemoteConfigEvent fetchCompleteEvent;

        public void Fetch()
        {
            Debug.Log("[RemoteConfigInitializer] Fetch Start");
            Debug.Log("[Firebase] FirebaseRemoteConfig.FetchAsync");
            Debug.Log("[RemoteConfigInitializer] Fetch End");
        }

        private void FetchRemoteConfigComplete(Task fetchTask)
        {
            Debug.Log("[Firebase] fetchComplete");
            // Canceled and faulted are tested first because a canceled or faulted Task also
            // reports IsCompleted as true.
            if (fetchTask.IsCanceled)
            {
                Debug.Log("[Firebase] Fetch canceled.");
            } 
            else if (fetchTask.IsFaulted)
            {
                Debug.Log("[Firebase] Fetch encountered an error.");
            } 
            else if (fetchTask.IsCompleted)
            {
                Debug.Log("[Firebase] Fetch completed successfully!");
            }
        }
    }
}
