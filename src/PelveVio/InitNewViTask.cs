/*
 * Sends a hero index and a nickname to the host connection as SND_C2HS_INIT_NEW_VI. The task
 * completes when the HS2C_INIT_NEW_VI reply is parsed and passed to the host connection's handler.
 * Unlike the front server tasks, both request and reply go through m_hostNet. The constructor
 * stores the values and calls the task manager's Next(); Start is gated on the manager's
 * StartCode.
 */
namespace PelveVio
{
	/*!
	 * \brief			InitNewViTask TransactionTask Class
	 * \file			Trans_InitNewViTask.cs
	 * \date			2016-07-20
	 */
	public class InitNewViTask : TransactionTask
	{
		private uint m_heroIndex;
		private string m_nickName;
		public InitNewViTask(uint heroIndex, string nickName)
			: base()
		{
			m_heroIndex = heroIndex;
			m_nickName = nickName;
			SetName(this.GetType().Name);
			Singleton<TransactionTaskManager>.Instance.Next();
		}

		public override void Start(int DoNotCallThisFunction)
		{
			if (Singleton<TransactionTaskManager>.Instance.StartCode != DoNotCallThisFunction)
				return;

			base.Start(DoNotCallThisFunction);
			KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send(
						new HS_C_Packet.SND_C2HS_INIT_NEW_VI(
							Id,
							m_heroIndex,
							m_nickName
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
			// Other protocols leave the task at ER_Progress.
			switch (protocol)
			{
				case (ushort)HS_C_Packet.Protocols.HS2C_INIT_NEW_VI:
				{
					HS_C_Packet.PKT_HS2C_INIT_NEW_VI pkt = new HS_C_Packet.PKT_HS2C_INIT_NEW_VI(ref reader);
					return HANDLE_HS2C_INIT_NEW_VI(ref pkt);
				}
			}
			return ETransactionResult.ER_Progress;
		}

		public ETransactionResult HANDLE_HS2C_INIT_NEW_VI(ref HS_C_Packet.PKT_HS2C_INIT_NEW_VI pkt)
		{
			KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_INIT_NEW_VI(ref pkt);
			return ETransactionResult.ER_Done;
		}
	}
}
