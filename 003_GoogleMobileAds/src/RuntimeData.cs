using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// What the server told this run of the game.
/// </summary>
public class RuntimeData
{
    public Data.User user;
    public List<AdHoc> adHocs;
    public string racingAdsUrl;
    public Texture2D racingAdsTexture;

    public void UpdateUser(ApiJson.GameApi.User userJson)
    {
        user = new Data.User(userJson);
    }
}
