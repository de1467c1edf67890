/*
 * Runs the enter-tower request as a TransactionTask. Start sends SND_C2HS_ENTER_TOWER with the
 * task Id. Execute finishes the task only on PROTOCOL_HS2C_ENTER_TOWER, after the parsed reply is
 * passed to the host network.
 */
using UnityEngine;

//API - ENTER_CHALLENGE_TOWER
namespace PelveVio
{
	public class EnterChallengeTowerTask : TransactionTask
	{
		private ushort m_floorId;

		public EnterChallengeTowerTask(ushort floorId) : base(6000)
		{
			m_floorId = floorId;
			SetName(GetType().Name);

			Singleton<TransactionTaskManager>.Instance.Next();
		}
		
		public override void Start(int DoNotCallThisFunction)
		{
			// Goes on only when the argument equals the manager's StartCode; any other value
			// returns before base.Start or the send.
			if (Singleton<TransactionTaskManager>.Instance.StartCode != DoNotCallThisFunction)
			{
				return;
			}
			
			base.Start(DoNotCallThisFunction);
			
			KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send(new HS_C_Packet.SND_C2HS_ENTER_TOWER(Id));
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
			
			if( protocol == (ushort)HS_C_Packet.EProtocol_HS_C.PROTOCOL_HS2C_ENTER_TOWER)
			{
				var pkt = new HS_C_Packet.PKT_HS2C_ENTER_TOWER(ref reader);
				
				return HANDLE_HS2C_ENTER_TOWER( ref pkt );
			}
			
			return ETransactionResult.ER_Progress;
		}
		
		// 이벤트 챌린지 타워 입장의 응답( 서버-모두 )( 받는 프로토콜 )
		public ETransactionResult HANDLE_HS2C_ENTER_TOWER(ref HS_C_Packet.PKT_HS2C_ENTER_TOWER pkt)
		{
			KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_ENTER_TOWER(ref pkt);
			
			return ETransactionResult.ER_Done;
		}
	}
}
