/*
 * Runs the challenge-tower info query as a TransactionTask that carries no input besides its Id.
 * Start sends the request, and Execute completes the task on the matching response after handing
 * it to the host network.
 */
using UnityEngine;

//API - GET_CHALLENGE_TOWER_INFO
namespace PelveVio
{
	public class GetChallengeTowerInfoTask : TransactionTask
	{
		public GetChallengeTowerInfoTask() : base(6000)
		{
			SetName(GetType().Name);

			// Next is called last, after the name is set, so anything it triggers sees a fully
			// named task.
			Singleton<TransactionTaskManager>.Instance.Next();
		}
		
		public override void Start(int DoNotCallThisFunction)
		{
			if (Singleton<TransactionTaskManager>.Instance.StartCode != DoNotCallThisFunction)
			{
				return;
			}
			
			base.Start(DoNotCallThisFunction);
			
			// base.Start runs before the send, and the Id from the base class becomes the task id
			// in the packet.
			KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send(new HS_C_Packet.SND_C2HS_GET_MY_CHALLENGE_TOWER_INFO(Id));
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
			
			if( protocol == (ushort)HS_C_Packet.EProtocol_HS_C.PROTOCOL_HS2C_GET_MY_CHALLENGE_TOWER_INFO)
			{
				var pkt = new HS_C_Packet.PKT_HS2C_GET_MY_CHALLENGE_TOWER_INFO(ref reader);
				
				return HANDLE_HS2C_GET_MY_CHALLENGE_TOWER_INFO( ref pkt );
			}
			
			return ETransactionResult.ER_Progress;
		}
		
		// 챌린지타워 정보조회의 응답 - (나만) ( 받는 프로토콜 )
		public ETransactionResult HANDLE_HS2C_GET_MY_CHALLENGE_TOWER_INFO(ref HS_C_Packet.PKT_HS2C_GET_MY_CHALLENGE_TOWER_INFO pkt)
		{
			KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_GET_MY_CHALLENGE_TOWER_INFO(ref pkt);
			
			return ETransactionResult.ER_Done;
		}
	}
}
