/*
 * Checks a guest login on the front server from only a vendor type and a device id. The
 * constructor stores both and calls the task manager's Next(). Start, gated on the manager's
 * StartCode, sends SND_C2FR_AUTH_CHECK_GUEST_NEW. Execute completes the task once an
 * FR2C_AUTH_CHECK_NEW reply is parsed and passed to the front server connection's handler.
 */
namespace PelveVio
{
	public class AuthCheckGuestTask : TransactionTask
	{

		private byte m_vendorType;
		private string m_deviceId;

		public AuthCheckGuestTask(byte vendorType, string deviceId)
			: base()
		{
			m_vendorType = vendorType;
			m_deviceId = deviceId;

			SetName(this.GetType().Name);
			Singleton<TransactionTaskManager>.Instance.Next();
		}

		public override void Start(int DoNotCallThisFunction)
		{

			KMonoSingletonGeneratable<KDebugSystem>.Instance.AddMsg("AuthCheckIOSTask: enter");
			// A mismatched code returns right after the enter message, so neither base.Start nor
			// the send runs.
			if (Singleton<TransactionTaskManager>.Instance.StartCode != DoNotCallThisFunction)
				return;

			base.Start(DoNotCallThisFunction);
			KMonoSingletonGeneratable<KDebugSystem>.Instance.AddMsg("AuthCheckIOSTask: base.start()");
			KMonoSingletonGeneratable<KNetwork>.Instance.m_frontServerNet.Send(
						new FR_C_Packet.SND_C2FR_AUTH_CHECK_GUEST_NEW(
							Id,
							m_vendorType,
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
			switch (protocol)
			{
				// The guest request shares the general FR2C_AUTH_CHECK_NEW reply; any other
				// protocol keeps the task at ER_Progress.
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
			// The parsed reply goes to the front server handler, and the task reports ER_Done
			// regardless of its contents.
			KMonoSingletonGeneratable<KNetwork>.Instance.m_frontServerNet.RPC_FR2C_AUTH_CHECK_NEW(ref pkt);
			return ETransactionResult.ER_Done;
		}
	}
}
