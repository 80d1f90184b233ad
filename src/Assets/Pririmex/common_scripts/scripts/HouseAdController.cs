/*
 * Preloads the additive "HouseAd" scene without activating it, then activates or unloads it on
 * request. Once the scene is active, its HouseAdManager receives the ad id and store URL.
 * LoadAsync must run before Show, because Show does nothing while no load operation exists.
 * IsValid reports whether a scene by that name is currently loaded.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace Pririmex
{
    public class HouseAdController : MonoBehaviour
    {
        private AsyncOperation _async;

        public void LoadAsync(string adId, string storeUrl)
        {
            // The callback runs only after the scene finishes loading, so the HouseAdManager it
            // searches for already exists.
            StartCoroutine(invokeActionOnloadScene("HouseAd", () =>
            {
                Pririmex.Ads.HouseAdManager sceneObj
                = GameObject.FindObjectOfType<Pririmex.Ads.HouseAdManager>();

                sceneObj.setParam(adId, storeUrl);
            }
            ));
        }

        private IEnumerator invokeActionOnloadScene(string sceneName, System.Action onLoad)
        {
            // The operation is kept in a field so a later Show call can release the held
            // activation.
            _async
                = SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Additive);

            // シーンのロードが終了しても遷移しない
            _async.allowSceneActivation = false;

            // With activation held back, the operation stops short of done, so this wait and the
            // setParam callback resume only after Show sets allowSceneActivation to true.
            yield return _async;

            onLoad();
        }

        public void Show()
        {
            if (_async != null)
            {
                Debug.Log("HouseAd Show");
                // シーン遷移する
                _async.allowSceneActivation = true;
            }
        }

        public bool IsValid()
        {
            // Scenes that are not loaded give an invalid handle, so this is true only while
            // HouseAd is loaded.
            return SceneManager.GetSceneByName("HouseAd").IsValid();
        }

        public void Unload()
        {
            SceneManager.UnloadScene("HouseAd");
        }
    }
}
