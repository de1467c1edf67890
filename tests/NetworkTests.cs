using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using HS_C_Packet;
using PelveVio;
using UnityEngine;
using Xunit;

/// <summary>
/// The host connection on loopback: KNetwork connects its LowHostNet to a listener inside the test,
/// which plays the server's side (framing, the CIPHER_KEY exchange, task replies and pushes). The
/// client is pumped on the test thread; every wait gives up after a few seconds.
/// </summary>
public class NetworkTests : IDisposable
{
	const short SpecialKeyIndex = 5;
	static readonly byte[] CipherKey = { 0x3a, 0x91, 0x07, 0xc4, 0x5e, 0x22, 0xf0, 0x68, 0x1d, 0xb7, 0x4c, 0x99, 0x0e, 0x73, 0xa5, 0x2f };

	// One frame from the client, its body decrypted; Reader stands at the payload.
	class Frame
	{
		public int			Length;
		public byte			Encrypted;
		public uint			Seq;
		public ushort		Head;
		public ushort		Code;
		public PacketReader	Reader;
	}

	TcpListener		m_listener;
	Socket			m_peer;
	Arc4			m_fromClient;	// the peer's stream for the client's frames, once the key is sent
	Arc4			m_toClient;		// the peer's stream for its own frames

	public NetworkTests()
	{
		EngineLoop.DataFolder = Path.Combine(Path.GetTempPath(), "nettests-" + Environment.ProcessId);
		Directory.CreateDirectory(EngineLoop.DataFolder);
		EngineLoop.Reset();
		KMonoSingletonGeneratable<KMy>.Instance.Init();
		KMonoSingletonGeneratable<KMy>.Instance.User.m_ADID = "ad-1";

		m_listener = new TcpListener(IPAddress.Loopback, 0);
		m_listener.Start();
		KNetwork net = KMonoSingletonGeneratable<KNetwork>.Instance;
		net.Init();
		net.hostServerIP = "127.0.0.1";
		net.hostServerPort = (ushort)((IPEndPoint)m_listener.LocalEndpoint).Port;
		net.accountId = 77;
		net.otpKey = 1234;
		net.m_hostRoomId = 3;
		net.ConnectHost();
		Assert.True(PumpUntil(() => m_listener.Pending()), "the client did not connect");
		m_peer = m_listener.AcceptSocket();
		m_peer.ReceiveTimeout = 3000;
	}

	public void Dispose()
	{
		KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.DisConnect();
		// The task queue is one per process: start and end whatever is still queued or waiting.
		TransactionTaskManager manager = TransactionTaskManager.Instance;
		manager.Next();
		for (TransactionTask task = manager.GetWaitingTransactionTask(); task != null; task = manager.GetWaitingTransactionTask())
		{
			task.Close();
			manager.Next();
		}
		manager.m_isInitedNetwork = false;
		m_peer?.Close();
		m_listener.Stop();
		EngineLoop.Reset();
	}

	static bool PumpUntil(Func<bool> done)
	{
		DateTime end = DateTime.UtcNow.AddSeconds(3);
		while (!done())
		{
			if (DateTime.UtcNow > end)
			{
				return false;
			}
			KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Process(0);
			Thread.Sleep(1);
		}
		return true;
	}

	void Receive(byte[] buffer, int offset, int count)
	{
		while (count > 0)
		{
			int read = m_peer.Receive(buffer, offset, count, SocketFlags.None);
			Assert.True(read > 0, "the client closed the connection");
			offset += read;
			count -= read;
		}
	}

	Frame ReadFrame()
	{
		int headerSize = NetHeader.GetSizeOf();
		Assert.True(PumpUntil(() => m_peer.Available >= headerSize), "no frame from the client");
		byte[] head = new byte[headerSize];
		Receive(head, 0, headerSize);
		NetHeader header = new NetHeader();
		header.SetBytes(head, 0);
		byte[] bytes = new byte[header.m_length];
		Buffer.BlockCopy(head, 0, bytes, 0, headerSize);
		Receive(bytes, headerSize, bytes.Length - headerSize);
		if (header.m_encrypted == 1)
		{
			m_fromClient.Decrypt(ref bytes, ref bytes, headerSize, bytes.Length - headerSize);
		}

		Frame frame = new Frame();
		frame.Length = header.m_length;
		frame.Encrypted = header.m_encrypted;
		frame.Reader = new PacketReader(ref bytes, headerSize, bytes.Length);
		frame.Reader.Read(out frame.Seq);
		frame.Reader.Read(out frame.Head);
		frame.Reader.Read(out frame.Code);
		return frame;
	}

	static PacketWriter Begin(ushort head, HS_C_Protocol code)
	{
		PacketWriter w = new PacketWriter(new SendBuffer());
		w.PreBuild();
		w.Write(head);
		w.Write((ushort)code);
		return w;
	}

	// Sends a frame built by Begin, encrypted once the key has been sent.
	void Send(ref PacketWriter w)
	{
		w.PostBuild();
		if (m_toClient != null)
		{
			int headerSize = NetHeader.GetSizeOf();
			m_toClient.Encrypt(ref w.GetBuffer.m_buffer, ref w.GetBuffer.m_buffer, headerSize, w.CurrentIndex - headerSize);
			w.m_netHeader.m_encrypted = 1;
			w.PostBuild();
		}
		m_peer.Send(w.GetBuffer.m_buffer, 0, w.CurrentIndex, SocketFlags.None);
	}

	// The server's CIPHER_KEY, in clear: the key sealed with the special key, as the client unseals it.
	void ExchangeKey()
	{
		byte[] special = Arc4SpecialKey.Get(SpecialKeyIndex);
		byte[] sealedKey = (byte[])CipherKey.Clone();
		new Arc4(ref special, Arc4SpecialKey.size).Encrypt(ref sealedKey, ref sealedKey, 0, sealedKey.Length);
		short index = SpecialKeyIndex;
		List<byte> keyBytes = new List<byte>(sealedKey);
		PacketWriter w = Begin(0, HS_C_Protocol.HS2C_CIPHER_KEY);
		new PKT_HS2C_CIPHER_KEY(ref index, ref keyBytes).Serialize(ref w);
		Send(ref w);

		byte[] key = (byte[])CipherKey.Clone();
		m_fromClient = new Arc4(ref key, key.Length);
		m_toClient = new Arc4(ref key, key.Length);
	}

	// Version check, key, then the login task's request: returns that request.
	PKT_C2HS_USER_LOGIN StartLogin()
	{
		ReadFrame();
		ExchangeKey();
		Frame frame = ReadFrame();
		return new PKT_C2HS_USER_LOGIN(ref frame.Reader);
	}

	// Answers the login (head 1, its task id) and returns the next request the client sends.
	Frame ReplyLogin(uint taskId)
	{
		byte result = 0;
		string token = "tok-9";
		uint room = 4;
		PacketWriter w = Begin(1, HS_C_Protocol.HS2C_USER_LOGIN);
		w.Write((int)taskId);
		new PKT_HS2C_USER_LOGIN(ref result, ref token, ref room).Serialize(ref w);
		Send(ref w);
		return ReadFrame();
	}

	[Fact]
	public void RequestsAreFramedAndGoEncryptedOnceTheKeyIsAgreed()
	{
		// On connect KNetwork sends the version check ("0.0.1", os 0, 1140): no key yet, so in clear.
		// 28 = header 3 + seq 4 + head 2 + code 2 + string 2+10 + os 1 + version 4.
		Frame check = ReadFrame();
		Assert.Equal((28, (byte)0, 1u, (ushort)0, (ushort)HS_C_Protocol.C2HS_CHECK_VERSION), (check.Length, check.Encrypted, check.Seq, check.Head, check.Code));

		// CIPHER_KEY starts the login task; its request comes encrypted and reads back with the key.
		// 41 = header 3 + seq 4 + head 2 + code 2 + room 4 + taskId 4 + account 8 + otp 4 + "ad-1" 2+8.
		ExchangeKey();
		Frame frame = ReadFrame();
		PKT_C2HS_USER_LOGIN login = new PKT_C2HS_USER_LOGIN(ref frame.Reader);
		Assert.Equal((41, (byte)1, 2u, (ushort)0, (ushort)HS_C_Protocol.C2HS_USER_LOGIN), (frame.Length, frame.Encrypted, frame.Seq, frame.Head, frame.Code));
		TransactionTask waiting = TransactionTaskManager.Instance.GetWaitingTransactionTask();
		Assert.IsType<UserLoginTask>(waiting);
		Assert.Equal((waiting.Id, 3u, 77UL, 1234, "ad-1"), (login.m_taskId, login.m_hostRoomID, login.m_accountId, login.m_otpkey, login.m_adId));
		Assert.True(TransactionTaskManager.Instance.m_isInitedNetwork);
	}

	[Fact]
	public void ReplyWithTheTaskIdEndsTheTaskAndStartsTheNext()
	{
		uint loginId = StartLogin().m_taskId;

		// The login handler keeps the token and queues GetMyInfoTask, which starts as login ends.
		Frame frame = ReplyLogin(loginId);
		PKT_C2HS_GET_MY_INFO info = new PKT_C2HS_GET_MY_INFO(ref frame.Reader);
		TransactionTask waiting = TransactionTaskManager.Instance.GetWaitingTransactionTask();
		Assert.IsType<GetMyInfoTask>(waiting);
		Assert.Equal(((byte)1, (ushort)HS_C_Protocol.C2HS_GET_MY_INFO, waiting.Id), (frame.Encrypted, frame.Code, info.m_taskId));
		Assert.NotEqual(loginId, info.m_taskId);
		KUser me = KMonoSingletonGeneratable<KMy>.Instance.User;
		Assert.Equal(("tok-9", 4u), (me.m_gameToken, me.m_hostRoomID));
	}

	[Fact]
	public void PushWithHeadZeroRunsItsReceiverHandler()
	{
		StartLogin();
		TransactionTask login = TransactionTaskManager.Instance.GetWaitingTransactionTask();

		List<uint> indexes = new List<uint> { 3, 7 };
		PacketWriter w = Begin(0, HS_C_Protocol.HS2C_COMPLETE_TUTORIAL);
		new PKT_HS2C_COMPLETE_TUTORIAL(ref indexes).Serialize(ref w);
		Send(ref w);

		KTutorialManager tutorials = KMonoSingletonGeneratable<KTutorialManager>.Instance;
		Assert.True(PumpUntil(() => tutorials.IsCompleteTutorial(7)), "the push did not reach RPC_HS2C_COMPLETE_TUTORIAL");
		Assert.True(tutorials.IsCompleteTutorial(3));
		// A push ends no task.
		Assert.Same(login, TransactionTaskManager.Instance.GetWaitingTransactionTask());
	}

	[Fact]
	public void StalledTaskIsCountedAndSentAgainUnderTheSameId()
	{
		Frame first = ReplyLogin(StartLogin().m_taskId);
		uint taskId = new PKT_C2HS_GET_MY_INFO(ref first.Reader).m_taskId;
		TransactionTaskManager manager = TransactionTaskManager.Instance;
		TransactionTask task = manager.GetWaitingTransactionTask();

		// GetMyInfoTask waits 6000 ms: the first clock value starts the wait.
		Assert.True(manager.Process(1000));
		Assert.True(manager.Process(7000));
		Assert.False(manager.Process(7001));
		Assert.Equal(1, task.m_retryCount);

		manager.ReStart();
		Frame again = ReadFrame();
		PKT_C2HS_GET_MY_INFO info = new PKT_C2HS_GET_MY_INFO(ref again.Reader);
		Assert.Equal((first.Seq + 1, (byte)1, (ushort)HS_C_Protocol.C2HS_GET_MY_INFO, taskId), (again.Seq, again.Encrypted, again.Code, info.m_taskId));
		Assert.Same(task, manager.GetWaitingTransactionTask());
	}
}
