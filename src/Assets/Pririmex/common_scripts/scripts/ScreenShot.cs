/*
 * Captures the current screen to a PNG file in the app's temporary cache folder and raises
 * takenScreenShotEvent with the file's full path. StartCapture starts a coroutine that waits for
 * the end of the frame, then reads the pixels, encodes them, writes the file and raises the event.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Events;

namespace Pririmex
{
    [Serializable]
    public class ScreenShotEvent : UnityEvent<string>
    {
    }

    public class ScreenShot : MonoBehaviour
    {
        [SerializeField]
        public ScreenShotEvent takenScreenShotEvent;

        public void StartCapture()
        {
            StartCoroutine(RunScreenshot());
        }

        private IEnumerator RunScreenshot()
        {
            // ReadPixels has to run after rendering finishes, or the buffer may not hold the
            // completed frame.
            yield return new WaitForEndOfFrame();
            TakeScreenshot();
        }

        private void TakeScreenshot()
        {
            // The texture matches the screen size, and RGB24 drops alpha, so the PNG is opaque.
            Texture2D screenshot = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
            screenshot.ReadPixels(new Rect(0f, 0f, Screen.width, Screen.height), 0, 0);
            screenshot.Apply();
            string filePath = GetScreenshotFilename("png");
            byte[] bin = screenshot.EncodeToPNG();
            File.WriteAllBytes(filePath, bin);
            // The texture is destroyed once it is encoded, so no Texture2D is left behind after
            // each capture.
            Destroy(screenshot);
            // Listeners get the full path to the file, not the image data.
            takenScreenShotEvent.Invoke(filePath);
        }

        private string GetScreenshotFilename(string extension)
        {
            // A random name such as "abcd1234.xyz" is cut at its last dot and given the new
            // extension, which gives "abcd1234.png".
            string result = Path.GetRandomFileName();
            result = result.Remove(result.LastIndexOf('.'));
            result += ".";
            result += extension;
            return Path.Combine(Application.temporaryCachePath, result);
        }
    }
}
