/*
 * Asks the host connection for a quest reward tied to one item id. The task completes when the
 * HS2C_REWARD_ITEM_QUEST reply is parsed and forwarded to the host connection's handler. The
 * constructor stores the id and calls the task manager's Next(). Start sends
 * SND_C2HS_REWARD_ITEM_QUEST only when its argument equals the manager's StartCode.
 */
namespace PelveVio
{
	/*!
	 * \brief		RewardItemQuestTask TransactionTask Class
	 * \file		Trans_RewardItemQuestTask.cs
	 * \date		2016-12-08
	 */
	public class RewardItemQuestTask : TransactionTask
	{
		private ulong m_itemId;
		public RewardItemQuestTask(ulong itemId)
			: base()
		{			
			m_itemId =itemId;
			SetName(this.GetType().Name);
			Singleton<TransactionTaskManager>.Instance.Next();
		}

		public override void Start(int DoNotCallThisFunction)
		{
			// A mismatched code returns here, so neither base.Start nor the send runs.
			if (Singleton<TransactionTaskManager>.Instance.StartCode != DoNotCallThisFunction)
				return;
			base.Start(DoNotCallThisFunction);
			KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send(
				new HS_C_Packet.SND_C2HS_REWARD_ITEM_QUEST(
				Id,
				m_itemId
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
			// Other protocols return ER_Progress.
			switch (protocol)
			{
				case (ushort)HS_C_Packet.Protocols.HS2C_REWARD_ITEM_QUEST:
				{
					HS_C_Packet.PKT_HS2C_REWARD_ITEM_QUEST pkt = new HS_C_Packet.PKT_HS2C_REWARD_ITEM_QUEST(ref reader);
					return HANDLE_HS2C_REWARD_ITEM_QUEST(ref pkt);
				}
			}
			return ETransactionResult.ER_Progress;
		}
		public ETransactionResult HANDLE_HS2C_REWARD_ITEM_QUEST(ref HS_C_Packet.PKT_HS2C_REWARD_ITEM_QUEST pkt)
		{
			KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_REWARD_ITEM_QUEST(
				ref pkt
				);
			return ETransactionResult.ER_Done;
		}
	}
}
