/*
 * Drives the landing screen from start-up to the home view. GameInitFlow runs a chain of
 * progress-bar steps: database, translations, package, preload and login. Each step starts the
 * next from the completion callback of its Refresh call, so the steps run strictly in order. The
 * login result branches three ways: to game start, to the three login buttons, or to a failure
 * dialog. The guest, account and Facebook flows each dismiss the buttons, call their API, save the
 * returned account data and call ReLogin, which runs NormalLogin again against the saved data.
 * Three pieces of state are shared: canInteraction gates button taps, accName/accPwd hold the
 * register panel input, and facebookApiCalled limits Facebook logins to one request at a time.
 */
using UnityEngine;
using Facebook.Unity;

public class Landing_FlowController
{
    /// <summary>
    /// The view whose progressPanel and GrowButtons this controller animates; it is set only
    /// through the public constructor.
    /// </summary>
    private Landing_View view;
    /// <summary>
    /// Read by Landing_View.OnButtonTap before it starts any flow. It becomes true only when the
    /// guest button finishes growing in ShowCreateAccount. It becomes false at the start of
    /// DismissCreateAccount, so taps made while a login flow is running are ignored.
    /// </summary>
    public bool canInteraction;

    // For createAccount call back
    private string accName;
    /// <summary>
    /// accName and accPwd are copied from the register panel when its confirm button is pressed,
    /// then checked and passed to OnAccountLoginException.
    /// </summary>
    private string accPwd;

    // For facebook api call back
    private bool facebookApiCalled = false;

    // Constructor
    private Landing_FlowController() { }
    /// <summary>
    /// The only usable constructor, because the parameterless one is private.
    /// </summary>
    public Landing_FlowController(Landing_View view)
    {
        this.view = view;
    }


    // --- Flow Controll --- //
    public enum LoginFailType
    {
        /// <summary>
        /// Passed to OnLoginFail. UIDSECRET_FAIL and RS_ACCOUNT_FAIL share one dialog, and
        /// ACCOUNT_NOT_SETUP leads to character registration instead of a dialog.
        /// </summary>
        UIDSECRET_FAIL = 0,
        PUNISHMENT = 1,
        MAINTENANCE = 2,
        ACCOUNT_NOT_SETUP = 3,
        VERSION_EXPRIED = 4,
        RS_ACCOUNT_FAIL = 5
    }
    /// <summary>
    /// Called once the view has walked in. The progress panel walks in over 0.35 seconds before the
    /// first step starts.
    /// </summary>
    public void GameInitFlow()
    {
        view.progressPanel.WalkIn(
            () => GameInit_LoadDatabase(),
            0.35f);
    }
    private void GameInit_LoadDatabase()
    {
        // First step, at 5% progress. GetAll reports sameApiAddress; when it is false the step
        // calls itself again. Progress is already 0.05 on that second pass, so Refresh skips the
        // animation and requests again at once. The maintenance dialog restarts this step, while
        // the expired-version dialog offers no restart.
        view.progressPanel.Refresh(0.05f, "@ui.landing.process.step.getall", () =>
        {
            // Api call
            new API.Database.GetAll((bool sameApiAddress) =>
            {
                if (sameApiAddress) GameInit_SetupLanguage();
                else GameInit_LoadDatabase();
            }, (string detailUrl) => ShowMaintenanceDialog(detailUrl, GameInit_LoadDatabase), ShowExpiredVersionDialog).Request(false);
        });
    }
    private void GameInit_SetupLanguage()
    {
        // Continues to the package step only when GetTranslation calls back; no failure callback
        // is passed here.
        view.progressPanel.Refresh(0.3f, "@ui.landing.process.step.languages", () =>
        {
            // Api call
            new API.Database.GetTranslation(() => GameInit_DownloadPackage()).Request(false);
        });
    }
    private void GameInit_DownloadPackage()
    {
        // Moves the bar to 40% and goes straight on to the preload step; nothing else happens
        // between them.
        view.progressPanel.Refresh(0.4f, "@ui.landing.process.step.download", () =>
        {
            GameInit_PreloadObjects();
        });
    }
    private void GameInit_PreloadObjects()
    {
        // Moves the bar to 60% and then starts the login step.
        view.progressPanel.Refresh(0.6f, "@ui.landing.process.step.preloading", () =>
        {
            GameInit_Login();
        });
    }
    private void GameInit_Login()
    {
        // The bar reaches 75% before login. No stored account fills the bar, walks the panel out
        // and grows the login buttons. Success starts the ad texture downloads at index 0. Failure
        // fills the bar and walks the panel out before the matching handler runs.
        view.progressPanel.Refresh(0.75f, "@ui.landing.process.step.login", () =>
        {
            // Handle login step
            NormalLogin(() =>   /* onNoAccount */
            {
                LoadingComplete(() => ShowCreateAccount());
            }, () =>    /* onLoginSuccess */
            {
                GameInit_DownloadAdHoc(0);
            }, (LoginFailType loginFailType, string value) =>   /* onLoginFail */
            {
                LoadingComplete(() => OnLoginFail(loginFailType, value));
            });
        });
    }
    /// <summary>
    /// Downloads the adHocs textures one at a time: each DownloadTexture callback calls this method
    /// again with pointer + 1. With two ads the calls run with pointer 0, 1 and then 2, and 2 &gt;=
    /// Count ends the chain. A null or empty list ends it at once.
    /// </summary>
    private void GameInit_DownloadAdHoc(int pointer)
    {
        // Check end of download
        if ((Game.runtimeData.adHocs == null) || (pointer >= Game.runtimeData.adHocs.Count))
        {
            // The racing ad download is started but not waited for; game start follows the loading
            // bar regardless.
            GameInit_DownloadRaceAds();
            LoadingComplete(() => ShowGameStart());
        }
        // Pre-download all adHocTexture
        else
        {
            Game.runtimeData.adHocs[pointer].DownloadTexture(() => GameInit_DownloadAdHoc(pointer + 1));
        }
    }
    private void GameInit_DownloadRaceAds()
    {
        // Skipped when there is no URL; otherwise a 300×150 texture is requested.
        if (!string.IsNullOrEmpty(Game.runtimeData.racingAdsUrl))
        {
            TextureDownloader.GetTexture(Game.runtimeData.racingAdsUrl, new Vector2(300, 150), (bool isDone, TextureDownloader.TextureCache textureCache) =>
            {
                // The cached texture is stored on every callback, whatever isDone reports.
                Game.runtimeData.racingAdsTexture = textureCache.texture;
            });
        }
    }
    /// <summary>
    /// Maintenance here restarts with ReLogin rather than with the database step, because this
    /// handler also serves ReLogin's failures.
    /// </summary>
    private void OnLoginFail(LoginFailType loginFailType, string value)
    {
        switch (loginFailType)
        {
            case LoginFailType.ACCOUNT_NOT_SETUP:
                // Saves the START tutorial checkpoint first, then opens character selection with a
                // fresh RegisterData under the key "data".
                TutorialControl.SaveTutorialCheckPoint(TutorialCheckPoint.START);
                ViewController.SwitchView(ViewIndex.REGISTER_SELECTCHARACTER, "data", new Data.RegisterData());
                break;

            case LoginFailType.UIDSECRET_FAIL:
            case LoginFailType.RS_ACCOUNT_FAIL:
                ShowUidSecretFailDialog();
                break;

            case LoginFailType.PUNISHMENT:
                ShowBannedDialog(value);
                break;

            case LoginFailType.MAINTENANCE:
                ShowMaintenanceDialog(value, ReLogin);
                break;

            case LoginFailType.VERSION_EXPRIED:
                ShowExpiredVersionDialog(value);
                break;
        }
    }


    // --- Starting Flows --- //
    public void StartGameFlow()
    {
        // Switches to the HOME view from inside DismissGameStart's callback.
        DismissGameStart(() =>
        {
            ViewController.SwitchView(ViewIndex.HOME);
        });
    }
    /// <summary>
    /// Reads the stored account through a new AccountData. When login data exists, it sends uid,
    /// secret, name and password, and turns each API callback into one of the three outcome
    /// callbacks. Maintenance and expired-version results carry their detail URL as the value. The
    /// last error callback is also reported as UIDSECRET_FAIL, carrying its URL.
    /// </summary>
    private void NormalLogin(System.Action onNoAccount, System.Action onLoginSuccess, System.Action<LoginFailType, string> onLoginFail)
    {
        // See if previous account data exist
        Data.AccountData accountData = new Data.AccountData();
        if (accountData.haveLoginData)
        {
            // Try login
            new API.User.Login(
                accountData.uid,
                accountData.secret,
                accountData.accName,
                accountData.accPwd,
                (bool isAccountSetup) =>
                {
                    // The server accepted the login but the account is not set up, so it is
                    // reported as ACCOUNT_NOT_SETUP with an empty value.
                    if (isAccountSetup) onLoginSuccess.Invoke();
                    else onLoginFail.Invoke(LoginFailType.ACCOUNT_NOT_SETUP, string.Empty);
                },
                () =>
                {
                    onLoginFail.Invoke(LoginFailType.UIDSECRET_FAIL, string.Empty);
                },
                (string bannedDetail) =>
                {
                    onLoginFail.Invoke(LoginFailType.PUNISHMENT, bannedDetail);
                },
                (string detailUrl) =>
                {
                    onLoginFail.Invoke(LoginFailType.MAINTENANCE, detailUrl);
                },
                (string detailUrl) =>
                {
                    onLoginFail.Invoke(LoginFailType.VERSION_EXPRIED, detailUrl);
                },
                (string detailUrl) =>
                {
                    onLoginFail.Invoke(LoginFailType.UIDSECRET_FAIL, detailUrl);
                }).Request(false);
        }
        // Or report that no account exists
        else
        {
            onNoAccount.Invoke();
        }
    }
    /// <summary>
    /// Creates a guest account and saves the returned AccountData before onComplete runs. A failure
    /// shows an error dialog whose OK button calls onFail. The last callback runs this method again
    /// after 2 seconds with the same callbacks, each time it fires.
    /// </summary>
    private void CreateAccount(System.Action onComplete, System.Action onFail)
    {
        // Create Guest Account
        new API.User.NewAccount(
            (Data.AccountData accountData) =>
            {
                accountData.SaveToPPs();
                onComplete.Invoke();
            },
            () =>
            {
                DialogSetting dialogSetting = new DialogSetting();
                dialogSetting.SetTitle("@error.createAccount.title");
                dialogSetting.SetSubTitle("@error.createAccount.message");
                dialogSetting.AddButton("@button.ok", () =>
                {
                    onFail.Invoke();
                }, true);
                DialogController.Show(dialogSetting);
            },
            (string detailUrl) => ShowMaintenanceDialog(detailUrl, ReLogin),
            ShowExpiredVersionDialog,
            () =>
            {
                Game.GetActivity().RunDelayAction(() => CreateAccount(onComplete, onFail), 2f);
            }).Request();
    }
    /// <summary>
    /// Works like the guest version, but writes accName and accPwd onto the returned data before
    /// saving, so the next NormalLogin sends them. The 2-second retry carries the same credentials
    /// along.
    /// </summary>
    private void CreateAccount(System.Action onComplete, System.Action onFail, string accName, string accPwd)
    {
        // Create Account
        new API.User.NewAccount(
            (Data.AccountData accountData) =>
            {
                accountData.accName = accName;
                accountData.accPwd = accPwd;
                accountData.SaveToPPs();
                onComplete.Invoke();
            },
            () =>
            {
                DialogSetting dialogSetting = new DialogSetting();
                dialogSetting.SetTitle("@error.createAccount.title");
                dialogSetting.SetSubTitle("@error.createAccount.message");
                dialogSetting.AddButton("@button.ok", () =>
                {
                    onFail.Invoke();
                }, true);
                DialogController.Show(dialogSetting);
            },
            (string detailUrl) => ShowMaintenanceDialog(detailUrl, ReLogin),
            ShowExpiredVersionDialog,
            () =>
            {
                Game.GetActivity().RunDelayAction(() => CreateAccount(onComplete, onFail, accName, accPwd), 2f);
            }).Request();
    }
    /// <summary>
    /// Fills the bar to 100% with an empty description. It waits 0.5 seconds after the fill
    /// animation, then walks the panel out over 0.2 seconds before onComplete.
    /// </summary>
    private void LoadingComplete(System.Action onComplete)
    {
        view.progressPanel.Refresh(1f, string.Empty, () =>
        {
            view.progressPanel.WalkOut(onComplete, 0.2f);
        }, 0.5f);
    }
    /// <summary>
    /// Applies the logged-in user's current character outlook to the character platform, then goes
    /// straight to StartGameFlow.
    /// </summary>
    private void ShowGameStart(System.Action onComplete = null)
    {
        Game.GetActivity().characterPlatformControl.Setup(Game.runtimeData.user.currentCharacter.outlookSet);
        StartGameFlow();
    }
    private void DismissGameStart(System.Action onComplete = null)
    {
        onComplete.Invoke();
    }
    /// <summary>
    /// The Facebook and account buttons grow together, and the guest button starts 0.05 seconds
    /// later. Only when the guest button finishes is canInteraction set true and onComplete run.
    /// </summary>
    private void ShowCreateAccount(System.Action onComplete = null)
    {
        // Show buttons
        view.ShowGrowButton(view.facebookButton, null);
        view.ShowGrowButton(view.accountButton, null);
        Common.RunDelayAction(() =>
        {
            view.ShowGrowButton(view.guestButton, () =>
            {
                canInteraction = true;  // Native login done
                if (onComplete != null) onComplete.Invoke();
            });
        }, 0.05f);
    }
    private void DismissCreateAccount(System.Action onComplete)
    {
        // Cleared before any fade starts, so a second tap during the fade-out or the following
        // flow does nothing until ShowCreateAccount runs again.
        canInteraction = false; // Login in progress

        // Dismiss buttons
        view.DismissGrowButton(view.facebookButton, null);
        view.DismissGrowButton(view.accountButton, null);
        // onComplete is tied to the guest button's fade. That fade starts last and all three fades
        // last 0.5 seconds, so it ends last.
        Common.RunDelayAction(() =>
        {
            view.DismissGrowButton(view.guestButton, () =>
            {
                if (onComplete != null) onComplete.Invoke();
            });
        }, 0.05f);
    }
    /// <summary>
    /// After the buttons fade out, a confirmation dialog opens. Cancel brings the buttons back.
    /// Confirm creates a guest account and calls ReLogin on success, or brings the buttons back if
    /// creation fails.
    /// </summary>
    public void GuestStartFlow()
    {
        DismissCreateAccount(() =>
        {
            // Show second confirm dialog
            DialogSetting dialogSetting = new DialogSetting();
            dialogSetting.SetTitle("@dialog.landing.guestlogin.title");
            dialogSetting.SetSubTitle("@dialog.landing.guestlogin.description");
            dialogSetting.SetCancelButton(() =>
            {
                ShowCreateAccount();
            });
            dialogSetting.AddButton("@dialog.landing.guestlogin.confirm", () =>
            {
                CreateAccount(
                    () => ReLogin(),
                    () => ShowCreateAccount()
                );
            }, true);
            DialogController.Show(dialogSetting);
        });
    }

    public void AccountStartFlow()
    {
        DismissCreateAccount(() =>
        {
            // Create register_account_panel object
            Register_Account_Panel panel = PrefabLoader.Load<Register_Account_Panel>(PrefabID.Register_Account_Panel_Prefab);
            panel.Setup();

            // Setup dialog setting
            DialogSetting dialogSetting = new DialogSetting();
            dialogSetting.SetTitle("@dialog.account.register.title");
            dialogSetting.SetSubTitle("@dialog.account.register.description");
            dialogSetting.SetObject(panel);
            dialogSetting.SetCancelButton(() =>
            {
                ShowCreateAccount();
            });
            dialogSetting.AddButtonTapDepatchAction(panel.OnButtonTap);
            // The input is first checked locally with isAccValid; a local rejection takes the same
            // INVALID path as a server rejection.
            dialogSetting.AddButton("@dialog.account.register.confirm", () =>
            {
                // Load inputted data
                accName = panel.accName;
                accPwd = panel.accPwd;

                // Login
                if (Data.AccountData.isAccValid(accName, accPwd))
                {
                    // Send api
                    API.User.ApiUserAccountValidate apiUserAccountValidate = new API.User.ApiUserAccountValidate(accName, accPwd,
                        (Data.AccountData loginData) =>
                    {
                        // The saved credentials are read again from the panel rather than from the
                        // fields. ReLogin then logs in with what was just saved.
                        loginData.accName = panel.accName;
                        loginData.accPwd = panel.accPwd;
                        loginData.SaveToPPs();
                        ReLogin();
                    }, (API.User.ApiUserAccountValidate.ErrorType errorType) =>
                    {
                        OnAccountLoginException(errorType, accName, accPwd);
                    });
                    apiUserAccountValidate.Request();
                }
                else
                {
                    OnAccountLoginException(API.User.ApiUserAccountValidate.ErrorType.INVALID, accName, accPwd);
                }
            }, false);
            DialogController.Show(dialogSetting);
        });
    }
    /// <summary>
    /// FAIL shows a wrong-password dialog and INVALID shows an invalid-info dialog; OK on either
    /// brings the login buttons back. CAN_OPEN creates a new account with the given credentials and
    /// calls ReLogin once it succeeds.
    /// </summary>
    public void OnAccountLoginException(API.User.ApiUserAccountValidate.ErrorType errorType, string in_accName, string in_accPwd)
    {
        // Show falied dialog
        if (errorType == API.User.ApiUserAccountValidate.ErrorType.FAIL)
        {
            DialogSetting dialogSetting = new DialogSetting();
            dialogSetting.SetTitle("@error.account.wrongPassword.title");
            dialogSetting.SetSubTitle("@error.account.wrongPassword.description");
            dialogSetting.AddButton("@button.ok", () =>
            {
                ShowCreateAccount();
            }, true);
            DialogController.Show(dialog: dialogSetting);
        }
        // Show can re-register dialog
        else if (errorType == API.User.ApiUserAccountValidate.ErrorType.CAN_OPEN)
        {
            CreateAccount(
                () => ReLogin(),
                () => ShowCreateAccount(),
                in_accName, in_accPwd
            );
        }
        // Show invalid account info dialog
        else if (errorType == API.User.ApiUserAccountValidate.ErrorType.INVALID)
        {
            DialogSetting dialogSetting = new DialogSetting();
            dialogSetting.SetTitle("@error.register.invalidAccountInfo.title");
            dialogSetting.SetSubTitle("@error.register.invalidAccountInfo.description");
            dialogSetting.AddButton("@button.ok", () =>
            {
                ShowCreateAccount();
            }, true);
            DialogController.Show(dialogSetting);
        }
    }

    /// <summary>
    /// After the buttons fade out, runs the Facebook SDK login through FacebookController. SDK
    /// failure goes to OnFacebookLoginFail; SDK success sends the access token to the game's
    /// Facebook login API.
    /// </summary>
    public void FacebookStartFlow()
    {
        DismissCreateAccount(() =>
        {
            FacebookController.FacebookLogin(() =>
            {
                // facebookApiCalled makes a repeated success callback send no second request while
                // one is in flight; both API outcomes reset it.
                if (!facebookApiCalled)
                {
                    facebookApiCalled = true;

                    // CurrentAccessToken is the token the Facebook SDK holds after a successful
                    // login.
                    new API.Facebook.Login(AccessToken.CurrentAccessToken.TokenString,
                        (Data.AccountData loginData) =>
                    {
                        facebookApiCalled = false;
                        loginData.SaveToPPs();
                        ReLogin();
                    }, () =>
                    {
                        facebookApiCalled = false;
                        OnFacebookLoginFail();
                    }).Request();
                }
            }, () =>
            {
                OnFacebookLoginFail();
            });
        });
    }

    /// <summary>
    /// One failure dialog serves both SDK and API failures; its OK button brings the login buttons
    /// back.
    /// </summary>
    private void OnFacebookLoginFail()
    {
        // Show falied dialog
        DialogSetting dialogSetting = new DialogSetting();
        dialogSetting.SetTitle("@error.facebooklogin.title");
        dialogSetting.SetSubTitle("@error.facebooklogin.message");
        dialogSetting.AddButton("@button.ok", () =>
        {
            ShowCreateAccount();
        }, true);
        DialogController.Show(dialogSetting);
    }

    /// <summary>
    /// Runs NormalLogin outside the progress bar. No account grows the login buttons, and a failure
    /// goes to OnLoginFail. Success calls ShowGameStart directly, without the ad downloads that
    /// GameInit_DownloadAdHoc performs.
    /// </summary>
    private void ReLogin()
    {
        NormalLogin(() =>   /* onNoAccount */
        {
            ShowCreateAccount();
        }, () =>    /* onLoginSuccess */
        {
            ShowGameStart();
        }, OnLoginFail);
    }

    /// <summary>
    /// Confirmation before the account is cleared; the accept button uses the reject-style sprites.
    /// </summary>
    private void ShowRemoveAccount(System.Action onAccept, System.Action onReject)
    {
        // Setup dialog setting
        DialogSetting dialogSetting = new DialogSetting();
        dialogSetting.SetTitle("@error.login.clearAction.title");
        dialogSetting.SetSubTitle("@error.login.clearAction.description");
        dialogSetting.AddButton(
            new DialogSetting.ButtonSetting("@error.login.clearAction.action", onAccept, "GrowButton_Reject", "GrowButton_RejectHover"));
        dialogSetting.AddButton("@button.cancel", onReject, true);
        DialogController.Show(dialogSetting);
    }
    /// <summary>
    /// Offers two ways on: clear the stored account, after ShowRemoveAccount confirms, and log in
    /// again; or simply retry the login. Rejecting the confirmation reopens this dialog.
    /// </summary>
    private void ShowUidSecretFailDialog()
    {
        DialogSetting dialogSetting = new DialogSetting();
        dialogSetting.SetTitle("@error.login.accountFail.title");
        dialogSetting.SetSubTitle("@error.login.accountFail.description");
        dialogSetting.AddButton("@error.login.clearAction.title", () =>
        {
            ShowRemoveAccount(
                () =>
                {
                    // Clear account
                    Data.AccountData accountData = new Data.AccountData();
                    // The cleared data is saved before ReLogin reads the account back through a
                    // new AccountData.
                    accountData.ClearData();
                    accountData.SaveToPPs();
                    ReLogin();
                },
                () =>
                {
                    ShowUidSecretFailDialog();
                }
            );
        }, true);
        dialogSetting.AddButton("@button.restart", () =>
        {
            ReLogin();
        }, true);
        DialogController.Show(dialogSetting);
    }

    private void ShowBannedDialog(string message)
    {
        // BannedDetail is built from the message string. A permanent ban shows fixed text. A
        // temporary ban fills @dateTime with the ban start and @days with the day count. No
        // buttons are added.
        ApiJson.GameApi.BannedDetail detail = new ApiJson.GameApi.BannedDetail(message);

        DialogSetting dialogSetting = new DialogSetting();
        if (detail.isPermanent)
        {
            dialogSetting.SetTitle("@error.login.accountBanned.title");
            dialogSetting.SetSubTitle("@error.login.accountBanned.description");
        }
        else
        {
            dialogSetting.SetTitle("@error.login.accountTemporaryBanned.title");
            dialogSetting.SetSubTitle("@error.login.accountTemporaryBanned.description", 
                new System.String[] { "@dateTime", detail.bannedStartITime.ToDateTimeString(), "@days", Common.NumberText(detail.days) });
        }
        DialogController.Show(dialogSetting);
    }

    /// <summary>
    /// Two buttons. The first opens detailUrl, and its false argument is also used for the buttons
    /// that leave the dialog showing. The restart button shows a loading indicator, waits 5
    /// seconds, dismisses it and calls onRestart, which is either GameInit_LoadDatabase or ReLogin.
    /// </summary>
    private void ShowMaintenanceDialog(string detailUrl, System.Action onRestart)
    {
        // Initial dialog setting
        DialogSetting dialogSetting = new DialogSetting();
        dialogSetting.SetTitle("@error.login.serverMaintenance.title");
        dialogSetting.SetSubTitle("@error.login.serverMaintenance.description");

        // Add open website button
        dialogSetting.AddButton("@error.login.serverMaintenance.action", () =>
        {
            // Open official site
            Game.GetActivity().OpenURL(detailUrl, () => { }, null);
        }, false);

        // Add restart button
        DialogSetting.ButtonSetting restartButton = new DialogSetting.ButtonSetting("@button.restart", () =>
        {
            DialogController.ShowLoading();

            // Wait for 5 seconds and restart the step that met the maintenance
            Common.RunDelayAction(() =>
            {
                // Closes the loading indicator shown before the 5-second wait, before the step
                // starts again.
                DialogController.DismissCurrent();
                onRestart();
            }, 5);
        }, true);
        // Restart uses the brown sprite for both the normal and the hover state.
        restartButton.buttonSprite = "GrowButton_Brown";
        restartButton.buttonHoverSprite = "GrowButton_Brown";
        dialogSetting.AddButton(restartButton);

        // Show dialog
        DialogController.Show(dialogSetting);
    }

    /// <summary>
    /// The only button opens detailUrl, and no restart is offered.
    /// </summary>
    private void ShowExpiredVersionDialog(string detailUrl)
    {
        // Initial dialog setting
        DialogSetting dialogSetting = new DialogSetting();
        dialogSetting.SetTitle("@error.login.versionExpired.title");
        dialogSetting.SetSubTitle("@error.login.versionExpired.description");

        // Add open website button
        dialogSetting.AddButton("@error.login.versionExpired.action", () =>
        {
            // Open official site
            Game.GetActivity().OpenURL(detailUrl, () => { }, null);
        }, false);

        // Show dialog
        DialogController.Show(dialogSetting);
    }
}
