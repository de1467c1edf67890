/*
 * Asks the front server for a clause check using an int guest flag. The task completes when the
 * FR2C_CLAUSE_CHECK reply has been forwarded to the front server connection's handler. The
 * constructor stores the flag and calls the task manager's Next(). Start is gated on the manager's
 * StartCode.
 */
namespace PelveVio
{
	/*!
	 * \brief			ClauseCheckTask TransactionTask Class
	 * \file			Trans_ClauseCheckTask.cs
	 * \date			2016-07-26
	 */
	public class ClauseCheckTask : TransactionTask
	{
		/// <summary>
		/// The flag is held as an int and sent unchanged; the code gives no meaning to particular
		/// values.
		/// </summary>
		private int m_isGuest;
		public ClauseCheckTask(int isGuest)
			: base()
		{
			m_isGuest = isGuest;
			SetName(this.GetType().Name);
			Singleton<TransactionTaskManager>.Instance.Next();
		}


		public override void Start(int DoNotCallThisFunction)
		{
			if (Singleton<TransactionTaskManager>.Instance.StartCode != DoNotCallThisFunction)
				return;

			base.Start(DoNotCallThisFunction);
			KMonoSingletonGeneratable<KNetwork>.Instance.m_frontServerNet.Send(
						new FR_C_Packet.SND_C2FR_CLAUSE_CHECK(
							Id,
							m_isGuest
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
			// Other protocols return ER_Progress, so the task keeps waiting.
			switch (protocol)
			{
				case (ushort)FR_C_Packet.Protocols.FR2C_CLAUSE_CHECK:
				{
					FR_C_Packet.PKT_FR2C_CLAUSE_CHECK pkt = new FR_C_Packet.PKT_FR2C_CLAUSE_CHECK(ref reader);
					return HANDLE_FR2C_CLAUSE_CHECK(ref pkt);
				}
			}
			return ETransactionResult.ER_Progress;
		}

		public ETransactionResult HANDLE_FR2C_CLAUSE_CHECK(ref FR_C_Packet.PKT_FR2C_CLAUSE_CHECK pkt)
		{
			KMonoSingletonGeneratable<KNetwork>.Instance.m_frontServerNet.RPC_FR2C_CLAUSE_CHECK(ref pkt);
			return ETransactionResult.ER_Done;
		}
	}
}
