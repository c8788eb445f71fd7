/*
 * Wraps the Facebook SDK behind static entry points that share one lazily created instance. Every
 * operation first passes through _FacebookInit, which calls FB.Init only until a static flag
 * records success. A login stores the SDK token in ObscuredPrefs. The friend list call uses that
 * stored token, and without one it logs in and then calls itself again. Invites log in first, and
 * Clear logs out and replaces the instance but leaves the static flag and stored token as they
 * are.
 */
using UnityEngine;
using System.Collections;
using System;
using Facebook.Unity;
using System.Collections.Generic;

using CodeStage.AntiCheat.ObscuredTypes;


public class FacebookController
{
    #region Init
    /// <summary>
    /// This flag is static, so it survives Clear; once it is true, FB.Init is not called again.
    /// </summary>
    private static bool isFacebookInit = false;

    public FacebookController () {}

    static FacebookController _instance = null;
    private static FacebookController instance {
        get {
            if (_instance == null) _instance = new FacebookController ();
            return _instance;
        }
    }
    #endregion

    #region AccessController

    private bool haveAccessToken {
        get {
            return !string.IsNullOrEmpty(accessToken );
        }
    }

    /// <summary>
    /// The token is kept in ObscuredPrefs under a fixed key, so it outlasts the process; an empty
    /// string means there is no token.
    /// </summary>
    private string accessToken {
        get {
            return ObscuredPrefs.GetString( "FACEBOOK_ACCESSTOKEN", string.Empty );
        }
        set {
            ObscuredPrefs.SetString( "FACEBOOK_ACCESSTOKEN", value );
        }
    }
    #endregion

    #region FacebookInit



    /// <summary>
    /// Initializes the SDK once, then calls onComplete.
    /// </summary>
    /// <param name="onComplete">On complete.</param>
    private void _FacebookInit( Action onComplete )
    {
        // The first time, onComplete runs only from the Init callback, so it never runs if Init
        // never completes. The second delegate ignores changes in visibility.
        if( !isFacebookInit )
        {
            FB.Init( delegate()
                    {
                            isFacebookInit = true;
                            onComplete();
                    }, delegate(bool isHide)
                    {
                    }
            );
        }else
        {
            onComplete ();
        }
    }

    #endregion

    static public void Clear()
    {
        FB.LogOut ();
        _instance = new FacebookController ();
    }

    #region FacebookLogin

    public static void FacebookLogin( Action onComplete , Action onFail )
    {
        instance._FacebookLogin (onComplete,onFail);
    }

    void _FacebookLogin( Action onComplete , Action onFail )
    {
        _FacebookInit(()=>
         {
             // An existing session only refreshes the stored token from the SDK and shows no
             // prompt.
             if( FB.IsLoggedIn== true )
             {
                     accessToken = Facebook.Unity.AccessToken.CurrentAccessToken.TokenString;

                     onComplete();
             }else
             {
                   // Asks for the email, public_profile and user_friends permissions. An error, or
                   // a result that leaves no session, goes to onFail and stores no token.
                   Facebook.Unity.FB.LogInWithReadPermissions(
                            new List<string>() { "email", "public_profile", "user_friends" },
                        delegate(ILoginResult result)
                        {
                                if (result.Error != null)
                                {
                                        onFail();
                                        return;
                                }

                                if (!FB.IsLoggedIn )
                                {
                                        onFail();
                                        return;
                                }

                                accessToken = Facebook.Unity.AccessToken.CurrentAccessToken.TokenString;

                                onComplete();
                        }
                );
             }
         });
    }
    #endregion

    #region InviteFriends
    public static void InviteFriends( Action onComplete , Action onFail)
    {
            instance._InviteFriends  (onComplete,onFail);
    }

    public void _InviteFriends( Action onComplete , Action onFail)
    {
            _FacebookLogin(()=>
            {
                // The callback ignores result, so any response reaches onComplete.
                Facebook.Unity.FacebookDelegate<Facebook.Unity.IAppRequestResult> callback =
            delegate (Facebook.Unity.IAppRequestResult result)
            {
                onComplete();
            };


                // Sends the fixed message and leaves every other argument null or empty.
                FB.AppRequest(
                        "Come play this great game!", 
                        null,
                        null,
                        null,
                        null,
                        string.Empty,
                        string.Empty,
                        callback
                );
            },()=>
            {
                onFail();
            }); 
    }

    #endregion

    #region GetFriendList

    public static void GetFriendList( Action<List<FacebookFriend>> onComplete , Action onFail )
    {
            instance._GetFriendList (onComplete,onFail);
    }

    public void _GetFriendList( Action<List<FacebookFriend>> onComplete , Action onFail )
    {
            _FacebookInit( delegate ()
            {
                // With no stored token, this logs in and then runs _GetFriendList again, which
                // finds the token the login just saved.
                if( haveAccessToken )
                {	
                var friends = new List<FacebookFriend>();

                // The limit of 5000 and the stored token go in as request parameters.
                var parameters = new Dictionary<string, string>() {
                        {"limit" ,"5000" },
                        {"access_token" ,accessToken}
                };


                        FB.API(
                                "/me/friends",
                                HttpMethod.GET ,
                                delegate(IGraphResult result)
                                {
                                    if( result.Error == null )
                                {
                                    IDictionary<string,object> resultDict = result.ResultDictionary;
                                    // If "data" is missing, onComplete gets an empty list. Entries
                                    // that lack an id or a name are skipped.
                                    if (resultDict.ContainsKey("data"))
                                    {
                                        List<object> resultData = (List<object>)result.ResultDictionary["data"];
                                        resultData.ForEach(friend =>
                                        {
                                            Dictionary<string,object> dictionary = (Dictionary<string, object>)friend;
                                            if( dictionary.ContainsKey("id") && dictionary.ContainsKey("name") )
                                            {
                                                friends.Add(new FacebookFriend() {
                                                        fid =  dictionary["id"].ToString(),
                                                        name =  dictionary["name"].ToString()
                                                });
                                            }
                                        }
                                        );
                                    }

                                    onComplete(friends);
                                    }else
                                {
                                    // On any Graph error the stored token is cleared, so the next
                                    // call goes through login again.
                                    accessToken = string.Empty;
                                    onFail();
                                }
                                },
                                parameters
                        );
            }else
            {
                _FacebookLogin( delegate()
                {
                    _GetFriendList( onComplete , onFail); 
                } , onFail);
            }
            } );
    }

    public class FacebookFriend
    {
        public string fid = string.Empty;
        public string name = string.Empty;
    }

    public static string GetProfilePicUrl( string fid , Vector2 size)
    {
        return "https://graph.facebook.com/" + fid + "/picture?type=square&width=" + size.x + "&height=" + size.y;
    }
    #endregion

}
