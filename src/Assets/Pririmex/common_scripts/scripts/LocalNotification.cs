/*
 * Schedules and cancels local notifications on Android through a Java plugin class. Each call
 * creates its own AndroidJavaObject and disposes it at the end of the using block. Awake creates
 * the notification channel before any scheduling. addLocalNotification always cancels the
 * notification with the same tag first, so a new request takes the place of the earlier one for
 * that tag.
 */
using UnityEngine;
using System;

namespace Pririmex
{
    using DateTime = System.DateTime;

    public class LocalNotification : MonoBehaviour
    {
        private bool canNotification = true;
        /// <summary>
        /// Fully qualified Java class name resolved each time a plugin object is created.
        /// </summary>
        private string javaClassName
        = "jp.co.pririmex.unityplugin.localnotification.LocalNotification";


        void Awake()
        {
            // The channel is created as soon as the component wakes, ahead of any notification
            // request from script.
            createNotificationChannelAndroid("通知用のチャンネル");
        }

        private void createNotificationChannelAndroid(string chanelId)
        {
            Debug.Log("[LocalNotification]create channel start");
            using (var localNotificationPlugin
            = new AndroidJavaObject(javaClassName))
            {
                Debug.Log("[LocalNotification]create channel call");
                localNotificationPlugin
                .Call("createChannel", chanelId);
                Debug.Log("[LocalNotification]create channel call end");
            }
            Debug.Log("[LocalNotification]create channel end");
        }

        public void addLocalNotification(string message, int tag, long time)
        {
            // Cancelling comes before the checks, so even a disabled or zero-time request still
            // clears the existing notification for this tag.
            CancelLocalNotification(tag);
            if (!canNotification)
            {
                return;
            }
            // A time of zero means nothing is scheduled; the cancel above still stands.
            if (time == 0)
            {
                return;
            }
            Debug.Log("LocalNotification");
            addLocalNotificationAndroid(message, tag, time);
        }

        private void addLocalNotificationiOS(string message, int tag, long time)
        {
        }

        private void addLocalNotificationAndroid(string message, int tag, long time)
        {
            using (var localNotificationPlugin
            = new AndroidJavaObject(javaClassName))
            {
                // The long time is cast to int for the plugin, so values outside the int range
                // keep only their low 32 bits. The app's product name is passed along with the
                // message.
                localNotificationPlugin
                .Call("addLocalNotification", message, Application.productName, (int)time, tag);
            }
        }

        public void CancelLocalNotification(int tag)
        {
            // Uses the same tag that addLocalNotification passes to the plugin.
            using (var localNotificationPlugin
           = new AndroidJavaObject(javaClassName))
            {
                localNotificationPlugin
                .Call("cancelLocalNotification", tag);
            }
        }
    }
}
