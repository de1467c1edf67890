/*
 * Asks the front server to enter a world identified by a ushort server id. The task completes when
 * the FR2C_ENTER_W2_WORLD reply is handed to the front server connection's handler. The
 * constructor stores the id and calls the task manager's Next(). Start sends only when given the
 * manager's StartCode.
 */
namespace PelveVio
{
	/*!
	 * \brief			EnterW2WorldTask TransactionTask Class
	 * \date			2016-07-20
	 */
	public class EnterW2WorldTask : TransactionTask
	{
		private ushort m_serverID;
		
		public EnterW2WorldTask(ushort serverID)
			: base()
		{
			m_serverID = serverID;
			SetName(this.GetType().Name);
			Singleton<TransactionTaskManager>.Instance.Next();
		}


		public override void Start(int DoNotCallThisFunction)
		{
			if (Singleton<TransactionTaskManager>.Instance.StartCode != DoNotCallThisFunction)
				return;

			base.Start(DoNotCallThisFunction);
			// The packet holds the task Id followed by the server id.
			KMonoSingletonGeneratable<KNetwork>.Instance.m_frontServerNet.Send(
						new FR_C_Packet.SND_C2FR_ENTER_W2_WORLD(
							Id,
							m_serverID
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
			// Other protocols return ER_Progress and the task keeps waiting.
			switch (protocol)
			{
				case (ushort)FR_C_Packet.Protocols.FR2C_ENTER_W2_WORLD:
				{
					FR_C_Packet.PKT_FR2C_ENTER_W2_WORLD pkt = new FR_C_Packet.PKT_FR2C_ENTER_W2_WORLD(ref reader);
					return HANDLE_FR2C_ENTER_W2_WORLD(ref pkt);
				}
			}
			return ETransactionResult.ER_Progress;
		}

		public ETransactionResult HANDLE_FR2C_ENTER_W2_WORLD(ref FR_C_Packet.PKT_FR2C_ENTER_W2_WORLD pkt)
		{			
			KMonoSingletonGeneratable<KNetwork>.Instance.m_frontServerNet.RPC_FR2C_ENTER_W2_WORLD(ref pkt);
			return ETransactionResult.ER_Done;
		}
	}
}
