/*
 * Hands text posts, or text posts with an image, to a native Android sharing class. Each public
 * Share method forwards to a private helper that creates, calls and disposes one
 * AndroidJavaObject.
 */
using UnityEngine;

//ネイティブでのポスト時の処理

namespace Pririmex
{
    public class PostSNS : MonoBehaviour
    {
        /// <summary>
        /// Java class resolved each time a share helper creates its plugin object.
        /// </summary>
        private string javaClassName = "jp.co.pririmex.unityplugin.postsns.AbstractSender";

        public void Share(string message, string url)
        {
            SharePost(message, url);
        }

        public void ShareWithImage(string message, string url, string screenShotFileName)
        {
            SharePostWithImage(message, url, screenShotFileName);
        }

        //テキスト投稿
        //引数1 : 投稿するメッセージ
        private void SharePost(string message, string url)
        {
            Debug.Log("SharePost message = " + message);
            // A new Java object is created for every post and disposed once the call returns.
            using (AndroidJavaObject _class = new AndroidJavaObject(javaClassName))
            {
                _class.Call("execShare", message, url);
            }
        }

        //画像付き投稿
        //引数1：投稿するメッセージ
        //引数2：投稿する画像のあるパス
        private void SharePostWithImage(string message, string url, string screenShotFileName)
        {
            Debug.Log("SharePostWithImage message = " + message + " url = " + url + " filename = " + screenShotFileName);
            using (AndroidJavaObject _class = new AndroidJavaObject(javaClassName))
            {
                // The file name goes to the Java side as given, so it must already name an image
                // file that exists.
                _class.Call("execShareWithImage", message, url, screenShotFileName);
            }
        }
    }
}
