/*
 * Claims the previous season's tower reward as a TransactionTask. Start sends a request carrying
 * only the task Id. Execute completes the task on the matching response after handing the parsed
 * packet to the host network.
 */
using UnityEngine;

//API - REWARD_PREV_SEASON_TOWER
namespace PelveVio
{
	public class RewardPrevSeasonTowerTask : TransactionTask
	{
		public RewardPrevSeasonTowerTask() : base(6000)
		{
			SetName(GetType().Name);

			Singleton<TransactionTaskManager>.Instance.Next();
		}
		
		public override void Start(int DoNotCallThisFunction)
		{
			// Guard on the manager's StartCode: a mismatched argument returns before base.Start or
			// the send.
			if (Singleton<TransactionTaskManager>.Instance.StartCode != DoNotCallThisFunction)
			{
				return;
			}
			
			base.Start(DoNotCallThisFunction);
			
			KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send(new HS_C_Packet.SND_C2HS_REWARD_PREV_SEASON_TOWER(Id));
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
			
			if( protocol == (ushort)HS_C_Packet.EProtocol_HS_C.PROTOCOL_HS2C_REWARD_PREV_SEASON_TOWER)
			{
				var pkt = new HS_C_Packet.PKT_HS2C_REWARD_PREV_SEASON_TOWER(ref reader);
				
				return HANDLE_HS2C_REWARD_PREV_SEASON_TOWER( ref pkt );
			}
			
			return ETransactionResult.ER_Progress;
		}
		
		// 등반가의 탑 Prev 시즌 보상 응답 ( 서버-모두 ) ( 받는 프로토콜 )
		public ETransactionResult HANDLE_HS2C_REWARD_PREV_SEASON_TOWER(ref HS_C_Packet.PKT_HS2C_REWARD_PREV_SEASON_TOWER pkt)
		{
			KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_REWARD_PREV_SEASON_TOWER(ref pkt);
			
			// ER_Done is returned only after RPC_HS2C_REWARD_PREV_SEASON_TOWER has returned.
			return ETransactionResult.ER_Done;
		}
	}
}
