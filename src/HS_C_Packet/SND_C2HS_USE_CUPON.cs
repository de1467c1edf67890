using UnityEngine;

namespace HS_C_Packet
{
	/// <summary>
	/// Coupon redeem request, packet ID 5007; the coupon string's encoded length must fit within
	/// the 2048-byte buffer.
	/// </summary>
	public struct SND_C2HS_USE_CUPON : PelveVio.ISND
	{
		//the Packet to send
		public PKT_C2HS_USE_CUPON m_pkt;

		public SND_C2HS_USE_CUPON(uint tranTaskId,string cuponString)
		{
			m_pkt = new PKT_C2HS_USE_CUPON(ref tranTaskId,ref cuponString);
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
			ushort PACKET_ID = 5007;
			
			ar.Write(TRANSCEIVE_RECEIVER);		
			
			ar.Write(PACKET_ID);		
			
			m_pkt.Serialize(ref ar);			
		}
	}
}
