using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Downloads pictures, each address once. A failed download answers false with no texture.
/// </summary>
public static class TextureDownloader
{
    public class TextureCache
    {
        public Texture2D texture;
        public string downloadUrl;
    }

    static readonly Dictionary<string, TextureCache> caches = new Dictionary<string, TextureCache>();

    /// <summary>
    /// The size is the one that the picture is shown at.
    /// </summary>
    public static void GetTexture(string url, Vector2 size, Action<bool, TextureCache> onComplete)
    {
        TextureCache textureCache;
        if (caches.TryGetValue(url, out textureCache))
        {
            onComplete(true, textureCache);
            return;
        }
        Game.GetActivity().StartCoroutine(Download(url, onComplete));
    }

    static IEnumerator Download(string url, Action<bool, TextureCache> onComplete)
    {
        WWW www = new WWW(url);
        yield return www;

        TextureCache textureCache = new TextureCache { downloadUrl = url };
        bool isDone = string.IsNullOrEmpty(www.error);
        if (isDone)
        {
            textureCache.texture = www.texture;
            caches[url] = textureCache;
        }
        onComplete(isDone, textureCache);
    }
}
