// Plain stand-in for Stan's Assets' Google sign-in (GooglePlayConnection, GooglePlayManager,
// GooglePlusAPI): Connect always succeeds and signs in the account named by
// GooglePlayManager.StandInAccount; its auth token is that same account name. Callbacks are
// raised at once.
using System;

public enum GP_ConnectionResultCode
{
	SUCCESS,
	SIGN_IN_REQUIRED,
	SERVICE_VERSION_UPDATE_REQUIRED,
	DEVELOPER_ERROR,
}

public class GooglePlayConnectionResult
{
	public GP_ConnectionResultCode code = GP_ConnectionResultCode.SUCCESS;

	public bool IsSuccess
	{
		get { return code == GP_ConnectionResultCode.SUCCESS; }
	}
}

public class GooglePlayConnection : SA.Common.Pattern.Singleton<GooglePlayConnection>
{
	public static event Action ActionPlayerDisconnected;
	public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived;

	public void Connect()
	{
		SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.currentAccount = GooglePlayManager.StandInAccount;

		if (null != ActionConnectionResultReceived)
			ActionConnectionResultReceived(new GooglePlayConnectionResult());
	}

	internal void Disconnect()
	{
		SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.currentAccount = null;

		if (null != ActionPlayerDisconnected)
			ActionPlayerDisconnected();
	}
}

public class GooglePlayManager : SA.Common.Pattern.Singleton<GooglePlayManager>
{
	private static string ms_standInAccount = Environment.GetEnvironmentVariable("STANDIN_ACCOUNT") ?? "player1";

	// The Google account the stand-in signs in (from the STANDIN_ACCOUNT environment variable,
	// "player1" when unset); tests may set it before signing in.
	public static string StandInAccount
	{
		get { return ms_standInAccount; }
		set { ms_standInAccount = value; }
	}

	public static event Action<string> ActionOAuthTokenLoaded;

	// Set while signed in.
	public string currentAccount;
	public string loadedAuthToken;

	public void LoadToken()
	{
		loadedAuthToken = currentAccount;

		if (null != ActionOAuthTokenLoaded)
			ActionOAuthTokenLoaded(loadedAuthToken);
	}
}

public class GooglePlusAPI : SA.Common.Pattern.Singleton<GooglePlusAPI>
{
	// Forgets the chosen account, which signs the player out.
	public void ClearDefaultAccount()
	{
		SA.Common.Pattern.Singleton<GooglePlayConnection>.Instance.Disconnect();
	}
}
