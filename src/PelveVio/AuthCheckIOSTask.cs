/*
 * Sends an auth check over the front server connection for an account signed with a public key
 * URL, signature, salt and timestamp, together with a vendor type, user name, player id and device
 * id. The constructor stores and logs the values, then calls the task manager's Next(). Start
 * sends SND_C2FR_AUTH_CHECK_IOS_NEW only when passed the manager's StartCode. The task ends when
 * an FR2C_AUTH_CHECK_NEW reply arrives and is handed to the front server connection's handler.
 * Fields and flow match the account-link task; only the request and reply protocols differ.
 */
using System;
using System.Collections.Generic;

namespace PelveVio
{
	public class AuthCheckIOSTask : TransactionTask
	{

		private byte m_vendorType;
		private string m_userName;
		private string m_playerId;
		private string m_deivceId;
		private string m_publicKeyUrl;
		private ulong m_timestamp;
		private List<byte> m_signature = new List<Byte>();
		private List<byte> m_salt = new List<Byte>();

		public AuthCheckIOSTask(byte vendorType, string userName, string playerId, string publicKeyUrl, List<byte> signature, List<byte> salt, ulong timeStamp, string deivceId)
			: base()
		{
			m_vendorType = vendorType;
			m_userName = userName;
			m_playerId = playerId;
			m_publicKeyUrl = publicKeyUrl;
			// The caller's lists are kept by reference, replacing the empty initial lists. They
			// must be non-null, because their Count is read just below.
			m_signature = signature;
			m_salt = salt;
			m_timestamp = timeStamp;
			m_deivceId = deivceId;
			KMonoSingletonGeneratable<KDebugSystem>.Instance.AddMsg("vendorType: " + m_vendorType);
			KMonoSingletonGeneratable<KDebugSystem>.Instance.AddMsg("userName: " + m_userName);
			KMonoSingletonGeneratable<KDebugSystem>.Instance.AddMsg("playerId: " + m_playerId);
			KMonoSingletonGeneratable<KDebugSystem>.Instance.AddMsg("publicKeyUrl: " + m_publicKeyUrl);
			KMonoSingletonGeneratable<KDebugSystem>.Instance.AddMsg(KString.Format("signature: {0}", m_signature.Count));
			KMonoSingletonGeneratable<KDebugSystem>.Instance.AddMsg(KString.Format("salt: {0}", m_salt.Count));
			SetName(this.GetType().Name);
			// Next() runs only after every field and the name are set.
			Singleton<TransactionTaskManager>.Instance.Next();
		}

		public override void Start(int DoNotCallThisFunction)
		{

			KMonoSingletonGeneratable<KDebugSystem>.Instance.AddMsg("AuthCheckIOSTask: enter");
			if (Singleton<TransactionTaskManager>.Instance.StartCode != DoNotCallThisFunction)
				return;

			base.Start(DoNotCallThisFunction);
			KMonoSingletonGeneratable<KDebugSystem>.Instance.AddMsg("AuthCheckIOSTask: base.start()");
			// Id leads, then the fields in the constructor's parameter order, with the device id
			// last.
			KMonoSingletonGeneratable<KNetwork>.Instance.m_frontServerNet.Send(
						new FR_C_Packet.SND_C2FR_AUTH_CHECK_IOS_NEW(
							Id,
							m_vendorType,
							m_userName,
							m_playerId,
							m_publicKeyUrl,
							m_signature,
							m_salt,
							m_timestamp,
							m_deivceId
						));
			KMonoSingletonGeneratable<KDebugSystem>.Instance.AddMsg("AuthCheckIOSTask: send");
		}
		public override void Success()
		{
			base.Success();

		}

		public override void Error()
		{
		}

		public override ETransactionResult Execute(ushort protocol, ref PacketReader reader)
		{
			switch (protocol)
			{
				// Only FR2C_AUTH_CHECK_NEW is parsed; other protocols leave the task at
				// ER_Progress.
				case (ushort)FR_C_Packet.Protocols.FR2C_AUTH_CHECK_NEW:
				{
					FR_C_Packet.PKT_FR2C_AUTH_CHECK_NEW pkt = new FR_C_Packet.PKT_FR2C_AUTH_CHECK_NEW(ref reader);
					return HANDLE_FR2C_AUTH_CHECK_NEW(ref pkt);
				}
			}
			return ETransactionResult.ER_Progress;
		}

		public ETransactionResult HANDLE_FR2C_AUTH_CHECK_NEW(ref FR_C_Packet.PKT_FR2C_AUTH_CHECK_NEW pkt)
		{
			KMonoSingletonGeneratable<KNetwork>.Instance.m_frontServerNet.RPC_FR2C_AUTH_CHECK_NEW(ref pkt);
			return ETransactionResult.ER_Done;
		}
	}
}
