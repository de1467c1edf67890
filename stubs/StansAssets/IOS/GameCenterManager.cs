// Plain stand-in for Stan's Assets' Game Center: the player is never authenticated; Init and
// RetrievePlayerSignature report failure at once.
using System;
using SA.Common.Models;

public class GK_Player
{
	public string Id;
	public string Alias;
}

public class GK_PlayerSignatureResult : Result
{
	public GK_PlayerSignatureResult(Error error) : base(error)
	{
	}

	public string PublicKeyUrl;
	public byte[] Signature;
	public byte[] Salt;
	public long Timestamp;
}

public static class GameCenterManager
{
	public static event Action<Result> OnAuthFinished;
	public static event Action<GK_PlayerSignatureResult> OnPlayerSignatureRetrieveResult;

	// Null: nobody is signed in to Game Center.
	public static GK_Player Player
	{
		get { return null; }
	}

	public static void Init()
	{
		if (null != OnAuthFinished)
			OnAuthFinished(new Result(new Error(0, "Game Center is not available.")));
	}

	public static void RetrievePlayerSignature()
	{
		if (null != OnPlayerSignatureRetrieveResult)
			OnPlayerSignatureRetrieveResult(new GK_PlayerSignatureResult(new Error(0, "Game Center is not available.")));
	}
}
