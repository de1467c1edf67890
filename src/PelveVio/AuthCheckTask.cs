/*
 * Sends an auth check made of a vendor type, token, email and user id to the front server, and
 * completes on the matching FR2C_AUTH_CHECK_NEW reply. The constructor stores the values and calls
 * the task manager's Next(). Start sends only when its argument equals the manager's StartCode.
 * Execute forwards the parsed reply to the front server connection's handler before returning
 * ER_Done.
 */
namespace PelveVio
{
	public class AuthCheckTask : TransactionTask
	{
		private byte m_vendorType;
		private string m_autoToken;
		private string m_email;
		private string m_userID;
		
		public AuthCheckTask(byte vendorType, string autoToken, string email, string userID)
			: base()
		{
			m_vendorType = vendorType;
			m_autoToken = autoToken;
			m_email = email;
			m_userID = userID;
			SetName(this.GetType().Name);
			Singleton<TransactionTaskManager>.Instance.Next();
		}


		public override void Start(int DoNotCallThisFunction)
		{
			if (Singleton<TransactionTaskManager>.Instance.StartCode != DoNotCallThisFunction)
				return;

			base.Start(DoNotCallThisFunction);
			// The packet carries the Id first, then the vendor type, token, email and user id in
			// that order.
			KMonoSingletonGeneratable<KNetwork>.Instance.m_frontServerNet.Send(
						new FR_C_Packet.SND_C2FR_AUTH_CHECK_NEW(
							Id,
							m_vendorType,
							m_autoToken,
							m_email,
							m_userID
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
			// Anything but the auth-check reply keeps the task waiting at ER_Progress.
			switch (protocol)
			{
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
