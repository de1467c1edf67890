// Plain stand-in for Stan's Assets' Game Center: the player is always signed in as the stand-in
// account (GooglePlayManager.StandInAccount, from STANDIN_ACCOUNT), which gives its Id and Alias;
// Init and RetrievePlayerSignature report success for that player at once, with an empty signature.
using System;
using SA.Common.Models;

public class GK_Player
{
	public string Id;
	public string Alias;
}

public class GK_PlayerSignatureResult : Result
{
	public GK_PlayerSignatureResult()
	{
	}

	public string PublicKeyUrl;
	public byte[] Signature = new byte[0];
	public byte[] Salt = new byte[0];
	public long Timestamp;
}

public static class GameCenterManager
{
	public static event Action<Result> OnAuthFinished;
	public static event Action<GK_PlayerSignatureResult> OnPlayerSignatureRetrieveResult;

	// The signed-in player: the stand-in account.
	public static GK_Player Player
	{
		get
		{
			GK_Player player = new GK_Player();
			player.Id = GooglePlayManager.StandInAccount;
			player.Alias = GooglePlayManager.StandInAccount;
			return player;
		}
	}

	public static void Init()
	{
		if (null != OnAuthFinished)
			OnAuthFinished(new Result());
	}

	public static void RetrievePlayerSignature()
	{
		GK_PlayerSignatureResult result = new GK_PlayerSignatureResult();
		result.Timestamp = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
		if (null != OnPlayerSignatureRetrieveResult)
			OnPlayerSignatureRetrieveResult(result);
	}
}
