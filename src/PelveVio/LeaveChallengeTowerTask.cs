/*
 * Runs the leave-tower request as a TransactionTask. The point and experience values are stored at
 * construction and sent from Start with the task Id. Execute ends the task when
 * PROTOCOL_HS2C_LEAVE_TOWER arrives.
 */
using UnityEngine;

//API - LEAVE_CHALLENGE_TOWER
namespace PelveVio
{
	public class LeaveChallengeTowerTask : TransactionTask
	{
		private int m_point;
		private int m_getExp;

		public LeaveChallengeTowerTask(int point, int getExp) : base(6000)
		{
			m_point = point;
			m_getExp = getExp;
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
			
			// m_point is an int, but the send struct takes a long, so it widens implicitly; 300
			// becomes 300L.
			KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send(new HS_C_Packet.SND_C2HS_LEAVE_TOWER(Id, m_point, m_getExp));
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
			
			if( protocol == (ushort)HS_C_Packet.EProtocol_HS_C.PROTOCOL_HS2C_LEAVE_TOWER)
			{
				var pkt = new HS_C_Packet.PKT_HS2C_LEAVE_TOWER(ref reader);
				
				return HANDLE_HS2C_LEAVE_TOWER( ref pkt );
			}
			
			// Unmatched protocols return ER_Progress without reading from reader.
			return ETransactionResult.ER_Progress;
		}
		
		// 이벤트 챌린지 타워 퇴장의 응답( 서버-모두 )( 받는 프로토콜 )
		public ETransactionResult HANDLE_HS2C_LEAVE_TOWER(ref HS_C_Packet.PKT_HS2C_LEAVE_TOWER pkt)
		{
			KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_LEAVE_TOWER(ref pkt);
			
			return ETransactionResult.ER_Done;
		}
	}
}
