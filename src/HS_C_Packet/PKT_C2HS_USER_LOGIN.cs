using System;
using PelveVio;

namespace HS_C_Packet
{
	/// <summary>
	/// Host login (code 500). Unlike the other requests the host room id comes before the task id.
	/// </summary>
	public class PKT_C2HS_USER_LOGIN
	{
		public UInt32 m_hostRoomID;
		public UInt32 m_taskId;
		public UInt64 m_accountId;
		public Int32 m_otpkey;
		public String m_adId;

		public PKT_C2HS_USER_LOGIN()
		{
		}
		public PKT_C2HS_USER_LOGIN( ref UInt32 hostRoomID, ref UInt32 taskId, ref UInt64 accountId, ref Int32 otpkey, ref String adId )
		{
			this.m_hostRoomID = hostRoomID;
			this.m_taskId = taskId;
			this.m_accountId = accountId;
			this.m_otpkey = otpkey;
			this.m_adId = adId;
		}

		/// <summary>
		/// Reads the fields in exactly the order Serialize writes them.
		/// </summary>
		public PKT_C2HS_USER_LOGIN( ref PacketReader reader ) : this()
		{
			reader.Read( out m_hostRoomID );
			reader.Read( out m_taskId );
			reader.Read( out m_accountId );
			reader.Read( out m_otpkey );
			reader.Read( out m_adId );
		}

		public void Serialize( ref PacketWriter ar )
		{
			ar.Write( m_hostRoomID );
			ar.Write( m_taskId );
			ar.Write( m_accountId );
			ar.Write( m_otpkey );
			ar.Write( m_adId );
		}
	}
}
