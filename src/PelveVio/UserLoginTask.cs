/*
 * Logs a user in on the host connection using an account id, an int key, a host room id and an
 * adid string. The task completes when the HS2C_USER_LOGIN reply is forwarded to the host
 * connection's handler. The constructor stores the values and calls the task manager's Next().
 * Start sends only when passed the manager's StartCode.
 */
namespace PelveVio
{
	/*!
	 * \brief			UserLoginTask TransactionTask Class
	 * \date			2016-07-20
	 */
	public class UserLoginTask : TransactionTask
	{
		private ulong m_accountID;
		private int m_otpKey;
		private uint m_hostRoomId;
		private string m_adid;
		public UserLoginTask(ulong accountID, int otpKey, uint hostRoomId, string adid)
			: base()
		{
			m_accountID =accountID;
			m_otpKey = otpKey;
			m_hostRoomId = hostRoomId;
			m_adid = adid;
			SetName(this.GetType().Name);
			Singleton<TransactionTaskManager>.Instance.Next();
		}

		public override void Start(int DoNotCallThisFunction)
		{
			if (Singleton<TransactionTaskManager>.Instance.StartCode != DoNotCallThisFunction)
				return;
			base.Start(DoNotCallThisFunction);
			// Unlike the other tasks, this packet puts the host room id before the task Id; the
			// order of these arguments sets what the host reads first.
			KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send(
				new HS_C_Packet.SND_C2HS_USER_LOGIN(
				m_hostRoomId,
				Id,
				m_accountID,
				m_otpKey,
				m_adid
				));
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
			// Other protocols keep the task at ER_Progress.
			switch (protocol)
			{
				case (ushort)HS_C_Packet.Protocols.HS2C_USER_LOGIN:
				{
					HS_C_Packet.PKT_HS2C_USER_LOGIN pkt = new HS_C_Packet.PKT_HS2C_USER_LOGIN(ref reader);
					return HANDLE_HS2C_USER_LOGIN(ref pkt);
				}
			}
			return ETransactionResult.ER_Progress;
		}
		public ETransactionResult HANDLE_HS2C_USER_LOGIN(ref HS_C_Packet.PKT_HS2C_USER_LOGIN pkt)
		{
			KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_USER_LOGIN(
				ref pkt
				);
			return ETransactionResult.ER_Done;
		}
	}
}
