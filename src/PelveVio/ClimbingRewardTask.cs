/*
 * Runs one climbing-reward request as a TransactionTask. The constructor stores the reward list
 * and calls the manager's Next. Start sends the request tagged with the task Id. Execute waits for
 * the matching response, parses it and hands it to the host network handler.
 */
using System.Collections.Generic;
using UnityEngine;

//API - REWARD_CLIMBING
namespace PelveVio
{
	public class ClimbingRewardTask : TransactionTask
	{
		/// <summary>
		/// The constructor replaces this empty initializer list with the caller's list, so the
		/// field shares that object rather than copying it.
		/// </summary>
		private List<int> m_rewardlist = new List<int>();
		
		public ClimbingRewardTask(List<int> rewardlist) : base(6000)
		{
			m_rewardlist = rewardlist;
			SetName(GetType().Name);

			Singleton<TransactionTaskManager>.Instance.Next();
		}
		
		public override void Start(int DoNotCallThisFunction)
		{
			if (Singleton<TransactionTaskManager>.Instance.StartCode != DoNotCallThisFunction)
			{
				return;
			}
			
			base.Start(DoNotCallThisFunction);
			
			KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send(new HS_C_Packet.SND_C2HS_REWARD_CLIMBING(Id, m_rewardlist));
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
			
			if( protocol == (ushort)HS_C_Packet.EProtocol_HS_C.PROTOCOL_HS2C_REWARD_CLIMBING)
			{
				var pkt = new HS_C_Packet.PKT_HS2C_REWARD_CLIMBING(ref reader);
				
				return HANDLE_HS2C_REWARD_CLIMBING( ref pkt );
			}
			
			// Any other protocol returns ER_Progress, so the task keeps waiting for its own reply.
			return ETransactionResult.ER_Progress;
		}
		
		// 등반왕의 보상 보는 응답 ( 서버 - 나만 ) ( 받는 프로토콜 )
		public ETransactionResult HANDLE_HS2C_REWARD_CLIMBING(ref HS_C_Packet.PKT_HS2C_REWARD_CLIMBING pkt)
		{
			KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_REWARD_CLIMBING(ref pkt);
			
			return ETransactionResult.ER_Done;
		}
	}
}
