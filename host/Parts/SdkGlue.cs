// Scene part: sound, time, the ad objects and windows, the SDK receivers and small debug tools.
using UnityEngine;
using UnityEngine.UI;
using Pririmex;

using static Host.Scene;

namespace Host
{
    public static class SdkGlue
    {
        /// <summary>
        /// Sound and TimeManager come first, then the ad objects, the receivers, the relax button,
        /// and finally the debug tools.
        /// </summary>
        public static void Build()
        {
            BuildSound();
            Scene.Add<TimeManager>("TimeManager");
            BuildAds();

            Scene.Add<CloudMessaging>("CloudMessaging");
            // The fetch-complete event starts empty, with no listeners.
            Scene.Add<RemoteConfigInitializer>("RemoteConfigInitializer").fetchCompleteEvent = new RemoteConfigEvent();
            Scene.Add<SignChecker>("SignChecker");
            Scene.Add<CYReceiver>("CYReceiver");

            // The repackager's "relax" button on the front screen.
            Scene.Add<Image>("Canvas-main_front/DocumentRoot/BUTTON_relax");
            // Image, Button and BTNClick all sit on one object. BTNClick keeps a reference to the
            // button, and a click calls its OnClick.
            Button relax = Scene.Add<Button>("Canvas-main_front/DocumentRoot/BUTTON_relax");
            BTNClick btnClick = Scene.Add<BTNClick>("Canvas-main_front/DocumentRoot/BUTTON_relax");
            btnClick.btn = relax;
            relax.onClick.AddPersistentListener(btnClick.OnClick);

            BuildDebugTools();
        }

        static void BuildSound()
        {
            GameObject go = Scene.Obj("SoundManager");
            SoundManager sound = Scene.Add<SoundManager>("SoundManager");
            SoundData data = Scene.Add<SoundData>("SoundManager");

            // Child names use an unpadded index, so the sources are BGM0 to BGM1, SE0 to SE7 and
            // ENV0 to ENV2.
            sound.sourceBGM = Sources(go, "BGM", 2);
            sound.sourceSE = Sources(go, "SE", 8);
            sound.sourceEnv = Sources(go, "ENV", 3);
            sound.specialSE = Scene.Add<AudioSource>(go, "SpecialSE");

            // Blank clips named after the enums.
            data.BGM_Tbl = new AudioClip[5];
            // Index i is cast to the enum, and the member's name becomes the resource path. A
            // value with no matching member would print as a plain number. Resources.Load leaves
            // the slot null when no clip is found.
            for (int i = 0; i < data.BGM_Tbl.Length; i++)
                data.BGM_Tbl[i] = Resources.Load<AudioClip>("Sound/BGM/" + ((SoundData.BGM)i).ToString());
            data.SE_Tbl = new AudioClip[32];
            for (int i = 0; i < data.SE_Tbl.Length; i++)
                data.SE_Tbl[i] = Resources.Load<AudioClip>("Sound/SE/" + ((SoundData.SE)i).ToString());
            // The environment table holds a single clip.
            data.ENV_Tbl = new AudioClip[] { Resources.Load<AudioClip>("Sound/ENV/ENV01") };
        }

        static AudioSource[] Sources(GameObject parent, string name, int count)
        {
            AudioSource[] sources = new AudioSource[count];
            for (int i = 0; i < count; i++) sources[i] = Scene.Add<AudioSource>(parent, name + i);
            return sources;
        }

        static void BuildAds()
        {
            // The reward video: "Show" answered by the controller; AdRewardManager sets it up with the AppLovin adaptor.
            AdRewardControler reward = Scene.Add<AdRewardControler>("AdRewardManager");
            // The reward event starts empty.
            reward.adRewardEvent = new AdRewardEvent();
            Scene.Add<AdRewardManager>("AdRewardManager").sdkKey = "YOUR_APPLOVIN_SDK_KEY";

            AdInterstitialControler interstitial = Scene.Add<AdInterstitialControler>("AdInterstitialManager");
            interstitial.adInterstitialEvent = new AdInterstitialEvent();
            Scene.Add<AdInterstitialManager>("AdInterstitialManager").adId = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";

            // The banner: "Show" (debug menu) goes to the AdMob banner adaptor; the mediation controller starts the SDK.
            AdMobMediationController mediation = Scene.Add<AdMobMediationController>("AdMobManager");
            // All seven video events start as empty UnityEvents with no listeners.
            mediation.OnRewardedVideoLoaded = new UnityEngine.Events.UnityEvent();
            mediation.OnRewardedBasedVideoFailedToLoad = new UnityEngine.Events.UnityEvent();
            mediation.OnRewardBasedVideoOpened = new UnityEngine.Events.UnityEvent();
            mediation.OnRewardBasedVideoStarted = new UnityEngine.Events.UnityEvent();
            mediation.OnRewardBasedVideoRewarded = new UnityEngine.Events.UnityEvent();
            mediation.OnRewardBasedVideoClosed = new UnityEngine.Events.UnityEvent();
            mediation.OnRewardBasedVideoLeftApplication = new UnityEngine.Events.UnityEvent();
            Scene.Add<AdBannerAdaptorAdMob>("AdMobManager");

            Scene.Add<HouseAdController>("HouseAdController");

            // The ad window that the self-ad icon opens (a menu: its Canvas object is toggled).
            const string doc = "Canvas-windowAd/DocumentRoot/";
            Canvas window = Scene.Add<Canvas>("Canvas-windowAd");
            adWindowViewObserver view = Scene.Add<adWindowViewObserver>("Canvas-windowAd/ViewObserver");
            view.refCharImage = Scene.Add<Image>(doc + "IMAGE_char");
            // The window's character is chosen from adWindow_char01 to 03.
            view.charImage = Chars("adWindow_char");
            Btn(doc + "BUTTON_watch");
            Btn(doc + "BUTTON_close");

            // The self-ad icon on the front (feverViewObserver hides it in ultra fever) slides in after 45 s; a tap opens the window.
            const string icon = "Canvas-main_front/DocumentRoot/BUTTON_adIcon";
            Scene.Add<RectTransform>(icon);
            // The icon starts at local position (400, 300).
            Scene.Obj(icon).transform.localPosition = new Vector3(400f, 300f, 0f);
            Button iconButton = Btn(icon);
            AdIcon_self adIcon = Scene.Add<AdIcon_self>(icon);
            // The icon opens the window through this canvas reference; the window itself is
            // switched off at the end of this method, after all wiring is done.
            adIcon.refAdWindow = window;
            adIcon.charImageMain = Scene.Add<Image>(icon + "/IMAGE_char");
            adIcon.charImage = Chars("adIcon_char");
            iconButton.onClick.AddPersistentListener(adIcon.OnClick);

            window.gameObject.SetActive(false);
        }

        /// <summary>
        /// Always returns three sprites, with suffixes 01, 02 and 03.
        /// </summary>
        static Sprite[] Chars(string name)
        {
            return new Sprite[] { Scene.Sprite(name + "01"), Scene.Sprite(name + "02"), Scene.Sprite(name + "03") };
        }


        static void BuildDebugTools()
        {
            const string doc = "Canvas-Debug/DocumentRoot/";
            Scene.Add<Canvas>("Canvas-Debug");

            // The sound volume menu (found by soundDebugMenu.Start when shown) and its toggle button.
            GameObject soundMenu = Scene.Obj("Canvas-Debug/SoundVolumeDebugMenu");
            Button soundButton = Btn(doc + "BUTTON_sound");
            soundDebugMenu sdm = Scene.Add<soundDebugMenu>(doc + "BUTTON_sound");
            sdm.refSoundDebugMenu = soundMenu;
            soundButton.onClick.AddPersistentListener(sdm.OnClick);

            Slider slider = Scene.Add<Slider>(doc + "SLIDER_timeScale");
            // The minimum stays at the Slider's default of 0, and 1 is normal speed. The value is
            // set before the listener is added, so this first assignment does not call OnChange.
            slider.maxValue = 10f;
            slider.value = 1f;
            timeScaleSlider ts = Scene.Add<timeScaleSlider>(doc + "SLIDER_timeScale");
            slider.onValueChanged.AddPersistentListener(ts.OnChange);

            // The second needle sits under the debug clock image.
            Scene.Add<secNeedle>(doc + "IMAGE_clock/secNeedle");

            // The sound menu is hidden only after its toggle button has been given a reference to
            // it.
            soundMenu.SetActive(false);
        }

        // The "HouseAd" scene, loaded additively by Pririmex.HouseAdController: the house ad and its store button.
        public static void BuildHouseAd()
        {
            Scene.Add<Canvas>("Canvas-HouseAd");
            Pririmex.Ads.HouseAdManager manager = Scene.Add<Pririmex.Ads.HouseAdManager>("Canvas-HouseAd/HouseAdManager");
            Button store = Btn("Canvas-HouseAd/DocumentRoot/BUTTON_store");
            // A tap on the store button calls the house ad manager's OnClick.
            store.onClick.AddPersistentListener(manager.OnClick);
        }
    }
}
