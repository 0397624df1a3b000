/*
 * Logs a player in by user name and password as a chain of coroutines started from OnRun. It runs
 * two local validations, then a captcha token request, a device-account check, the login request
 * and a profile load, and each step runs only if Result is still Success after the one before it.
 * Callers read Result and LoginError after the command exits. Early validation failures set only
 * LoginError and leave Result at its default, Failure. A session starts only when the profile load
 * also succeeds, and a failed profile load logs the session back out.
 */
using System.Collections;
using TORRIFEN.DAO.ProShop;
using UnityEngine;

public class UserNameLoginCommand : TypedBaseCommand<UserNameLoginCommand>
{
    private string                          userName;
    private string                          password;
    /// <summary>
    /// Captcha token returned by the captcha request; DeviceLogin combines it with the device ID
    /// for its own request.
    /// </summary>
    private string                          token;
    /// <summary>
    /// Counts DeviceLogin attempts on this instance; the value is sent before it is incremented, so
    /// the first request reports 0.
    /// </summary>
    private int                             nameUsedCount;

    public enum CommandResult
    {
        /// <summary>
        /// Failure is 0, the enum default, so Result reads Failure until a step sets it otherwise.
        /// </summary>
        Failure     = 0,
        Canceled    = 1,
        Success     = 2,
    }

    public                              UserNameLoginCommand()
    {
    }

    public UserNameLoginCommand.CommandResult Result
    {
        get;
        private set;
    }

    public LoginError LoginError
    {
        get;
        private set;
    }

    public static UserNameLoginCommand  Create(BaseCommand parent, string userName, string password)
    {
        UserNameLoginCommand unlc = UserNameLoginCommand.Create(parent);
        unlc.userName = userName;
        // Both login requests send this clamped value: a 12-character password is cut to its first
        // 10 characters, and one of 10 or fewer is kept as is.
        unlc.password = unlc.ClampPassword(password);
        return (unlc);
    }

    override protected void             OnRun()
    {
        StartCoroutine(Login());
    }

    private IEnumerator                 Login()
    {
        LoginError error = LoginLogic.ValidateDeviceSignInError(userName);
        if (!string.IsNullOrEmpty(error.errorMessage))
        {
            LoginError = error;
            // Result has not been set yet, so the caller sees Failure with this LoginError.
            Exit();
            yield break;
        }

        // A nonzero error code here also stops the login before any request, with its LoginError.
        error = LoginLogic.ValidateEmailSignInError(userName, password);
        if (error.errorCode != 0)
        {
            LoginError = error;
            Exit();
            yield break;
        }

        // Captcha sets Result from its request, so this check also stops on a cancelled captcha
        // request, which maps to Failure.
        yield return StartCoroutine(Captcha());
        if( Result != CommandResult.Success )
        {
            Exit();
            yield break;
        }

        yield return StartCoroutine(DeviceLogin());
        if( Result != CommandResult.Success )
        {
            Exit();
            yield break;
        }

        yield return StartCoroutine(UserLogin());
        if( Result != CommandResult.Success )
        {
            Exit();
            yield break;
        }

        yield return StartCoroutine(Profile());
        if( Result == CommandResult.Success )
        {
            // Runs only after the login request and the profile load have both succeeded.
            SessionLogic.StartSession();
        }
        Exit();
    }

    private IEnumerator                 Captcha()
    {
        GetCaptchaTokenRequest captchaRequest = new GetCaptchaTokenRequest();
        captchaRequest.id = userName;

        ExecuteRequestCommand erc = ExecuteRequestCommand.Create(this,
            captchaRequest, StringTable.GetString("webrequest.initlogin"));
        erc.allowCancel = ExecuteRequestCommand.CancelFlags.AfterError;
        erc.allowAutoRetry = false;
        // Failures are not shown to the user here; a failed or cancelled request still becomes
        // Failure through SetCommandResult.
        erc.shouldShowFailure = delegate (Request a) { return false; };

        yield return StartCoroutine(erc.RunAndWait());

        token = captchaRequest.token;

        SetCommandResult(erc.result);
    }

    /// <summary>
    /// Checks whether the name belongs to a device-only account. Only a failure carrying
    /// Login_IsDeviceUser sets an error message and fails the login; other failures keep the
    /// Result that Captcha set, so they still lead on to UserLogin.
    /// </summary>
    private IEnumerator                 DeviceLogin()
    {
        string deviceId = LoginLogic.GetDeviceID();
        CrittercismTORRIFEN.LeaveBreadcrumb( "UserNameLoginCommand::DeviceLogin - deviceId == " + deviceId );
        Debug.LogWarning( userName );
        DeviceLoginRequest loginCheck  = new DeviceLoginRequest();
        loginCheck.username = userName;
        loginCheck.attempts = nameUsedCount;
        // Uses the token stored by Captcha, so DeviceLogin must run after it.
        loginCheck.captcha = ProShopRequestHandler.ProcessCaptchaToken(token, deviceId);
        if(!string.IsNullOrEmpty(password))
            loginCheck.password = password;

        ExecuteRequestCommand erc = ExecuteRequestCommand.Create(this,
            loginCheck, StringTable.GetString("LoginRequest.Login"));
        erc.allowCancel = ExecuteRequestCommand.CancelFlags.AfterError;

        erc.shouldShowFailure = delegate (Request a) { return false; };

        // Incremented before the request runs, so the count includes attempts that fail or are
        // cancelled.
        nameUsedCount++;

        yield return StartCoroutine(erc.RunAndWait());

        if( (erc.result != ExecuteRequestCommand.Result.Success) && loginCheck.apiErrorCode == ApiError.Login_IsDeviceUser)
        {
            HandleLoginError();
            Result = CommandResult.Failure;
        }
    }

    private IEnumerator                 UserLogin()
    {
        LoginRequest loginRequest = new LoginRequest();
        loginRequest.username = userName;
        if( !string.IsNullOrEmpty( password) )
            loginRequest.password = password;
        loginRequest.platformId = TORRIFENUtilities.GetClientPlatformId();

        ExecuteRequestCommand erc = ExecuteRequestCommand.Create(this, loginRequest, StringTable.GetString("LoginRequest.Login"));

        erc.shouldShowFailure = delegate(Request a)
        {
            return false;
        };

        yield return StartCoroutine(erc.RunAndWait());
        erc.Destroy();

        if( erc.result == ExecuteRequestCommand.Result.Failed )
        {
            HandleLoginRequestError(loginRequest);
            Result = CommandResult.Failure;
            yield break;
        }

        // Canceled is the only path that reports Canceled from the whole command; the other steps
        // turn a cancel into Failure.
        if( erc.result == ExecuteRequestCommand.Result.Canceled )
        {
            Result = CommandResult.Canceled;
            yield break;
        }

        // Any result other than Failed or Canceled reaches here and counts as a successful login.
        HandleLoginSuccess(loginRequest);
    }

    private IEnumerator                 Profile()
    {
        LoadProfileCommand lpc      = LoadProfileCommand.Create(this);
        lpc.cancelOpenGames         = false;
        lpc.includeInventory        = true;

        yield return StartCoroutine(lpc.RunAndWait());
        if( lpc.result != LoadProfileCommand.Result.Success )
        {
            Result = CommandResult.Failure;
            // Logs the session back out after the successful login, because Login will not start a
            // session with this Result.
            MultiLoader.DestroySharedMultiLoader();
            SessionLogic.HandleLogout();
            yield break;
        }

        Result = CommandResult.Success;
        // Result is set to Success before HandleProfile runs.
        LoginLogic.HandleProfile();
    }

    private string                      ClampPassword(string password)
    {
        return (password.Length < 10) ? password : password.Substring(0, 10);
    }

    private void                        SetCommandResult(ExecuteRequestCommand.Result result)
    {
        // Canceled and any other result that is not Success both map to Failure.
        Result = (result == ExecuteRequestCommand.Result.Success) ? CommandResult.Success : CommandResult.Failure;
    }

    private void                        HandleLoginSuccess(LoginRequest loginRequest)
    {
        Result = CommandResult.Success;

        // Result is already Success when the session and cookie handlers run. The cookie comes
        // from the login response and is added under the same name to both request handlers.
        SessionLogic.HandleLogin(loginRequest);

        NeutronRequestHandler.instance.AddCookie("TORRIFEN", loginRequest.response.torrifenCookie);
        ProShopRequestHandler.instance.AddCookie("TORRIFEN", loginRequest.response.torrifenCookie);
        LoginLogic.PlayerAccountBound();
        PlayerLogic.ClearUserData();
        OptionsLogic.HandleSignUpSuccess();
    }

    private void                        HandleLoginError()
    {
        EventLogic.LogMobileRegistration("Signup_ProviderTorrifenUserExistsFormat", "MobileRegistration", "Login", string.Empty);
        // Keeps an existing LoginError if one was set and only replaces its message.
        if (LoginError == null)
            LoginError = new LoginError();
        LoginError.errorMessage = string.Format(StringTable.GetString("SignUpRequest.Signup_ProviderTorrifenUserExistsFormat"),
                                                TORRIFENUtilities.GetPlatform());
    }

    private void                        HandleLoginRequestError(Request request)
    {
        // A new LoginError replaces any earlier one. If the code is not 101 and no config entry
        // matches, its message stays as the new object holds it.
        LoginError  = new LoginError();
        LoginErrorConfig.ErrorTextInfo errorTextInfo = LoginErrorConfig.GetError(request, null);

        LoginRequest loginRequest = request as LoginRequest;

        // Error code 101 takes priority over the configured text and reports a user name that is
        // not registered.
        if (loginRequest != null && loginRequest.errorCode == 101)
        {
            EventLogic.LogMobileRegistration("NeutronUserNotRegistered", "MobileRegistration", "Login", string.Empty);
            LoginError.errorMessage = StringTable.GetString("LoginRequest.NeutronUserNotRegistered");
        }
        else if (errorTextInfo != null)
        {
            LoginError.errorMessage = StringTable.GetExpandedString(errorTextInfo.text);
        }
    }
}
