/*
 * Sends an auth-check request built from a vendor type, vendor id, email and name over the front
 * server connection. The task finishes when the FR2C_AUTH_CHECK_NEW reply is forwarded to that
 * connection's handler. The constructor stores the values and calls the task manager's Next().
 * Start sends only when passed the manager's current StartCode.
 */
namespace PelveVio
{
	public class AuthCheckDevTask : TransactionTask
	{
		private byte m_vendorType;
		private string m_vendorId;
		private string m_email;
		private string m_name;

		
		public AuthCheckDevTask(byte vendorType, string vendorId, string email, string name)
			: base()
		{
			m_vendorType = vendorType;
			m_vendorId = vendorId;
			m_email = email;
			m_name = name;
			SetName(this.GetType().Name);
			Singleton<TransactionTaskManager>.Instance.Next();
		}


		public override void Start(int DoNotCallThisFunction)
		{
			if (Singleton<TransactionTaskManager>.Instance.StartCode != DoNotCallThisFunction)
				return;

			base.Start(DoNotCallThisFunction);
			// The packet carries the task Id first, then the four stored values in constructor
			// order.
			KMonoSingletonGeneratable<KNetwork>.Instance.m_frontServerNet.Send(
						new FR_C_Packet.SND_C2FR_AUTH_CHECK_DEV_NEW(
							Id,
							m_vendorType,
							m_vendorId,
							m_email,
							m_name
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
			// Other protocols return ER_Progress. The reply awaited is the same
			// FR2C_AUTH_CHECK_NEW used by the other auth-check tasks, not a dev-specific one.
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
