/*
 * Waits, as a transaction task, for an FR2C_ENTER_W2_WORLD reply from the front server and
 * forwards it to that connection's handler. The constructor stores a vendor type, vendor id, email
 * and name, sets the task name and calls the task manager's Next(). Start, when its argument
 * matches the manager's StartCode, only calls base.Start.
 */
namespace PelveVio
{
	/*!
	 * \brief			EnterW2WorldDevTask TransactionTask Class
	 * \date			2016-07-20
	 */
	public class EnterW2WorldDevTask : TransactionTask
	{
		private byte m_vendorType;
		private string m_vendorId;
		private string m_email;
		private string m_name;
		
		public EnterW2WorldDevTask(byte vendorType, string vendorId, string email, string name)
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
			// Any protocol except FR2C_ENTER_W2_WORLD keeps the task at ER_Progress.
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
			// The reply goes to the same front server handler that EnterW2WorldTask uses, and the
			// task then reports ER_Done.
			KMonoSingletonGeneratable<KNetwork>.Instance.m_frontServerNet.RPC_FR2C_ENTER_W2_WORLD(ref pkt);
			return ETransactionResult.ER_Done;
		}
	}
}
