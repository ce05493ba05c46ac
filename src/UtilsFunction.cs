/*
 * Loads avatar sprites from URLs in a coroutine started on BMain, using a static URL-to-sprite
 * cache shared by all calls, and also builds hex MD5 digests. A cache hit assigns the sprite at
 * once. A miss downloads the image, wraps it in a sprite, assigns it and caches it while fewer
 * than 200 entries exist.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using System.Collections.Generic;

using System.Security.Cryptography;
using System.Text;

public class UtilsFunction:CreateInstance<UtilsFunction>
{
	#region sprite from link
	const int __SIZE_CACHE__ = 200;
	static Dictionary<String,Sprite> __AVATAR_CACHE__ = new Dictionary<string, Sprite>();
	public void LoadSpriteImageFromUrl(string avatar_url, GameObject avatarIcon)
	{
		if (avatarIcon != null && avatar_url.Length > 2) {
			BMain.Instance.StartCoroutine (loadSpriteImageHelper (avatar_url, avatarIcon));
		}
	}
	System.Collections.IEnumerator loadSpriteImageHelper(string avatar_url, GameObject avatarIcon)
	{
		if (__AVATAR_CACHE__ == null) {
			__AVATAR_CACHE__ = new Dictionary<string, Sprite> ();
		}
		Image img = avatarIcon.GetComponent<Image > ();
		if (img != null) {
			if (__AVATAR_CACHE__ != null && __AVATAR_CACHE__.ContainsKey (avatar_url)) {
				img.sprite = __AVATAR_CACHE__ [avatar_url];
			} else {
				int width = (int)avatarIcon.GetComponent<RectTransform> ().rect.width;
				int height = (int)avatarIcon.GetComponent<RectTransform> ().rect.height;
				// With no network the coroutine ends after one frame without setting a sprite.
				if (Application.internetReachability == NetworkReachability.NotReachable) {
					yield return null;
				} else {
					using WWW www = new WWW (avatar_url);
					yield return www;
					// Empty responses and URLs containing .gif leave the image's current sprite
					// unchanged.
					if ( string.IsNullOrEmpty (www.text) || www.url.Contains (".gif")) {
						yield break;
					} else {
						// The texture starts at the rect's size, but LoadImageIntoTexture resizes
						// it to the downloaded image, so the sprite uses the loaded dimensions.
						Texture2D tex = new Texture2D (width, height);
						www.LoadImageIntoTexture (tex);
						Sprite sprite = Sprite.Create (tex, new Rect (0f, 0f, tex.width, tex.height), Vector2.one / 2);
						if (img != null) {
							img.sprite = sprite;
							if (__AVATAR_CACHE__ != null) {
								// Once 200 URLs are stored, new sprites are still shown but not
								// cached, and no entry is ever removed.
								if(!__AVATAR_CACHE__.ContainsKey (avatar_url) && __AVATAR_CACHE__.Count < __SIZE_CACHE__){
									__AVATAR_CACHE__.Add (avatar_url, sprite);
								}
							}
						}
					}
				}
			}
		}
	}
    #endregion



    #region stackoverflow log
    /// <summary>
    /// Waits for the end of the frame so the rendered image is complete, then reads the full screen
    /// and adds it as PNG form data.
    /// </summary>
    System.Collections.IEnumerator TakeScreenshot()
	{
		yield return new WaitForEndOfFrame ();

		var width = Screen.width;
		var height = Screen.height;

		var tex = new Texture2D(width, height, TextureFormat.RGB24, false);
		tex.ReadPixels (new Rect (0f, 0f, width, height), 0, 0);
		tex.Apply();

		byte[] screenshot = ImageConversion.EncodeToPNG (tex);

		WWWForm wwwForm = new WWWForm ();
		wwwForm.AddBinaryData ("image", screenshot, "Screenshot.png");
	}
    #endregion

    /// <summary>
    /// Hashes the string's bytes in the default encoding and writes each digest byte as two
    /// lowercase hex characters.
    /// </summary>
    public string getMd5Hash(string input)
    {
        MD5 md5Hash = MD5.Create();
        byte[] data = md5Hash.ComputeHash(Encoding.Default.GetBytes(input));
        StringBuilder sBuilder = new StringBuilder();
        for (int i = 0; i < data.Length; i++)
        {
            sBuilder.Append(data[i].ToString("x2"));
        }
        return sBuilder.ToString();
    }

    public UtilsFunction()
	{
	}
}
