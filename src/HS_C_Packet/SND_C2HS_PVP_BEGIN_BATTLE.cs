using UnityEngine;

namespace HS_C_Packet
{
	public struct SND_C2HS_PVP_BEGIN_BATTLE : PelveVio.ISND
	{
		//the Packet to send
		public PKT_C2HS_PVP_BEGIN_BATTLE m_pkt;

		/// <summary>
		/// PvP battle start, packet ID 8506; the target's rank is sent along with the hero ID so
		/// the server can check it against the current ranking.
		/// </summary>
		public SND_C2HS_PVP_BEGIN_BATTLE(uint taskId,ulong targetHeroId,int targetHeroRank)
		{
			m_pkt = new PKT_C2HS_PVP_BEGIN_BATTLE(ref taskId,ref targetHeroId,ref targetHeroRank);
		}

		// encryption(Y/N)
		public byte IsEncrypt ()
		{ 
			return 1;
		}
	
		//Get Buffer Size
		public int GetBufferSize()
		{
			return 2048;
		}
		
		//Send Function
		public void RPC(ref PelveVio.PacketWriter ar)
		{
			// when usingTransmit and Receive Function should be executed by Server.
			ushort TRANSCEIVE_RECEIVER=0;
	
			//PacketID
			ushort PACKET_ID = 8506;
			
			ar.Write(TRANSCEIVE_RECEIVER);		
			
			ar.Write(PACKET_ID);		
			
			m_pkt.Serialize(ref ar);			
		}
	}
}
