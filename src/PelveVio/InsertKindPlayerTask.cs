/*
 * Sends a nickname to the server as a TransactionTask. The constructor stores the name and calls
 * Next. Start sends it with the task Id, and Execute ends the task when
 * PROTOCOL_HS2C_INSERT_KIND_PLAYER arrives and its packet has been passed on.
 */
using UnityEngine;

//API - INSERT_KIND_PLAYER
namespace PelveVio
{
	public class InsertKindPlayerTask : TransactionTask
	{
		/// <summary>
		/// The name is held from construction until Start, so it goes out only once the manager
		/// starts the task; a null name is stored without a check.
		/// </summary>
		private string m_nickName;
		
		public InsertKindPlayerTask(string nickName) : base(6000)
		{
			m_nickName = nickName;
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
			
			KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send(new HS_C_Packet.SND_C2HS_INSERT_KIND_PLAYER(Id, m_nickName));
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
			
			if( protocol == (ushort)HS_C_Packet.EProtocol_HS_C.PROTOCOL_HS2C_INSERT_KIND_PLAYER)
			{
				var pkt = new HS_C_Packet.PKT_HS2C_INSERT_KIND_PLAYER(ref reader);
				
				return HANDLE_HS2C_INSERT_KIND_PLAYER( ref pkt );
			}
			
			// Replies with any other protocol id leave the task in progress and are not parsed
			// here.
			return ETransactionResult.ER_Progress;
		}
		
		// 착한유저 추천 응답 - ( 서버-나만 ) ( 받는 프로토콜 )
		public ETransactionResult HANDLE_HS2C_INSERT_KIND_PLAYER(ref HS_C_Packet.PKT_HS2C_INSERT_KIND_PLAYER pkt)
		{
			KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_INSERT_KIND_PLAYER(ref pkt);
			
			return ETransactionResult.ER_Done;
		}
	}
}
