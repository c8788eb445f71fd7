using UnityEngine;
using System;

/// <summary>
/// A notice picture from the server, with the page that it links to.
/// </summary>
public class AdHoc
{
    public string imageUrl;
    public string linkUrl;
    public Texture2D texture;

    public AdHoc(string imageUrl, string linkUrl)
    {
        this.imageUrl = imageUrl;
        this.linkUrl = linkUrl;
    }

    public void DownloadTexture(Action onComplete)
    {
        TextureDownloader.GetTexture(imageUrl, new Vector2(600, 300), (bool isDone, TextureDownloader.TextureCache textureCache) =>
        {
            texture = textureCache.texture;
            onComplete();
        });
    }
}
