/*
 * Runs one account-link request as a transaction task. The constructor captures a vendor type,
 * user name, player id, public key URL, signature and salt bytes, a timestamp and a device id. It
 * logs them and calls Next() on the shared TransactionTaskManager. Start, when passed the
 * manager's current StartCode, sends them in an SND_C2FR_ACCOUNT_LINKED_IOS_NEW packet over the
 * front server connection. Execute then waits for an FR2C_ACCOUNT_LINKED_IOS_NEW reply, hands it
 * to that connection's RPC handler and reports ER_Done.
 */
using System;
using System.Collections.Generic;

namespace PelveVio
{
	/*!
	 * \brief			AccountLinkedIOSTask TransactionTask Class
	 * \file			Trans_AccountLinkedIOSTask.cs
	 * \date			2016-07-26
	 */
	public class AccountLinkedIOSTask : TransactionTask
	{

		private byte m_vendorType;
		private string m_userName;
		private string m_playerId;
		private string m_deviceId;
		private string m_publicKeyUrl;
		private ulong m_timestamp;
		/// <summary>
		/// The empty lists set here are replaced in the constructor by the caller's list
		/// references, so no copy is made and later changes to those lists are seen by the task.
		/// </summary>
		private List<byte> m_signature = new List<Byte>();
		private List<byte> m_salt = new List<Byte>();

		public AccountLinkedIOSTask(byte vendorType, string userName, string playerId, string publicKeyUrl, List<byte> signature, List<byte> salt, ulong timeStamp, string deviceId)
			: base()
		{
			m_vendorType = vendorType;
			m_userName = userName;
			m_playerId = playerId;
			m_publicKeyUrl = publicKeyUrl;
			m_signature = signature;
			m_salt = salt;
			m_timestamp = timeStamp;
			m_deviceId = deviceId;
			KMonoSingletonGeneratable<KDebugSystem>.Instance.AddMsg("vendorType: " + m_vendorType);
			KMonoSingletonGeneratable<KDebugSystem>.Instance.AddMsg("userName: " + m_userName);
			KMonoSingletonGeneratable<KDebugSystem>.Instance.AddMsg("playerId: " + m_playerId);
			KMonoSingletonGeneratable<KDebugSystem>.Instance.AddMsg("publicKeyUrl: " + m_publicKeyUrl);
			// Only the element counts of signature and salt are logged. Both lists must be
			// non-null, since Count is read here and a null list throws before the task reaches
			// Next().
			KMonoSingletonGeneratable<KDebugSystem>.Instance.AddMsg(KString.Format("signature: {0}", m_signature.Count));
			KMonoSingletonGeneratable<KDebugSystem>.Instance.AddMsg(KString.Format("salt: {0}", m_salt.Count));
			// The runtime type name is used, so a subclass would register under its own name.
			SetName(this.GetType().Name);
			// Next() comes last, after every field and the name are set, so anything it triggers
			// sees a fully built task.
			Singleton<TransactionTaskManager>.Instance.Next();
		}

		public override void Start(int DoNotCallThisFunction)
		{

			KMonoSingletonGeneratable<KDebugSystem>.Instance.AddMsg("AuthCheckIOSTask: enter");
			// Start does nothing past this point unless the argument equals the manager's
			// StartCode; the enter message above is logged either way.
			if (Singleton<TransactionTaskManager>.Instance.StartCode != DoNotCallThisFunction)
				return;

			base.Start(DoNotCallThisFunction);
			KMonoSingletonGeneratable<KDebugSystem>.Instance.AddMsg("AuthCheckIOSTask: base.start()");
			// The task Id leads the packet, followed by the stored fields in the same order as the
			// constructor's parameters.
			KMonoSingletonGeneratable<KNetwork>.Instance.m_frontServerNet.Send(
						new FR_C_Packet.SND_C2FR_ACCOUNT_LINKED_IOS_NEW(
							Id,
							m_vendorType,
							m_userName,
							m_playerId,
							m_publicKeyUrl,
							m_signature,
							m_salt,
							m_timestamp,
							m_deviceId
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
			// Any protocol other than the account-link reply falls through to ER_Progress, so the
			// task keeps waiting.
			switch (protocol)
			{
				case (ushort)FR_C_Packet.Protocols.FR2C_ACCOUNT_LINKED_IOS_NEW:
				{
					FR_C_Packet.PKT_FR2C_ACCOUNT_LINKED_IOS_NEW pkt = new FR_C_Packet.PKT_FR2C_ACCOUNT_LINKED_IOS_NEW(ref reader);
					return HANDLE_FR2C_ACCOUNT_LINKED_IOS_NEW(ref pkt);
				}
			}
			return ETransactionResult.ER_Progress;
		}
		public ETransactionResult HANDLE_FR2C_ACCOUNT_LINKED_IOS_NEW(ref FR_C_Packet.PKT_FR2C_ACCOUNT_LINKED_IOS_NEW pkt)
		{
			// The parsed reply is passed to the front server connection's handler, and ER_Done
			// ends the task without looking at what the reply holds.
			KMonoSingletonGeneratable<KNetwork>.Instance.m_frontServerNet.RPC_FR2C_ACCOUNT_LINKED_IOS_NEW(ref pkt);
			return ETransactionResult.ER_Done;
		}
	}
}
