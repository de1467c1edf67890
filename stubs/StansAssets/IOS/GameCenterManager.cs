// Plain stand-in for Stan's Assets' Game Center: the player is the one STANDIN_GAMECENTER names
// (none when unset); Init and RetrievePlayerSignature report failure at once.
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

	private static GK_Player ms_player = PlayerNamed(Environment.GetEnvironmentVariable("STANDIN_GAMECENTER"));

	// The Game Center player, named by the STANDIN_GAMECENTER environment variable (its id and
	// alias); null when unset: nobody is signed in.
	public static GK_Player Player
	{
		get { return ms_player; }
	}

	private static GK_Player PlayerNamed(string name)
	{
		if (string.IsNullOrEmpty(name))
			return null;
		GK_Player player = new GK_Player();
		player.Id = name;
		player.Alias = name;
		return player;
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
