/*
 * Asks the front server to delete guest information keyed by a vendor type and a device id. The
 * constructor stores both and calls the task manager's Next(). Start, run with the manager's
 * StartCode, sends SND_C2FR_DELETE_GUEST_INFO. Execute completes once the FR2C_DELETE_GUEST_INFO
 * reply is parsed and passed to the front server connection's handler.
 */
namespace PelveVio
{
	public class DeleteGuestInfoTask : TransactionTask
	{
		
		private byte m_vendorType;
		private string m_deviceId;

		public DeleteGuestInfoTask(byte vendorType, string deviceId)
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
			// The enter message is logged before the StartCode check, so it appears even when
			// Start returns without sending.
			if (Singleton<TransactionTaskManager>.Instance.StartCode != DoNotCallThisFunction)
				return;

			base.Start(DoNotCallThisFunction);
			KMonoSingletonGeneratable<KDebugSystem>.Instance.AddMsg("AuthCheckIOSTask: base.start()");
			KMonoSingletonGeneratable<KNetwork>.Instance.m_frontServerNet.Send(
						new FR_C_Packet.SND_C2FR_DELETE_GUEST_INFO(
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
			// Only the delete reply is parsed; anything else leaves the task at ER_Progress.
			switch (protocol)
			{
				case (ushort)FR_C_Packet.Protocols.FR2C_DELETE_GUEST_INFO:
				{
					FR_C_Packet.PKT_FR2C_DELETE_GUEST_INFO pkt = new FR_C_Packet.PKT_FR2C_DELETE_GUEST_INFO(ref reader);
					return HANDLE_FR2C_DELETE_GUEST_INFO(ref pkt);
				}
			}
			return ETransactionResult.ER_Progress;
		}

		public ETransactionResult HANDLE_FR2C_DELETE_GUEST_INFO(ref FR_C_Packet.PKT_FR2C_DELETE_GUEST_INFO pkt)
		{
			// ER_Done is returned without looking at the reply's contents.
			KMonoSingletonGeneratable<KNetwork>.Instance.m_frontServerNet.RPC_FR2C_DELETE_GUEST_INFO(ref pkt);
			return ETransactionResult.ER_Done;
		}
	}
}
