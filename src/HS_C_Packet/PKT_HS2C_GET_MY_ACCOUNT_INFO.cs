using System;
using PelveVio;
using TypeDefine;

namespace HS_C_Packet
{
	/// <summary>
	/// Account state sent after GET_MY_INFO (code 1001); the payload is one AccountInfo.
	/// </summary>
	public class PKT_HS2C_GET_MY_ACCOUNT_INFO
	{
		public AccountInfo m_accountInfo = new AccountInfo();

		public PKT_HS2C_GET_MY_ACCOUNT_INFO()
		{
		}
		public PKT_HS2C_GET_MY_ACCOUNT_INFO( ref AccountInfo accountInfo )
		{
			this.m_accountInfo = accountInfo;
		}

		/// <summary>
		/// Reads the fields in exactly the order Serialize writes them.
		/// </summary>
		public PKT_HS2C_GET_MY_ACCOUNT_INFO( ref PacketReader reader ) : this()
		{
			m_accountInfo.UnSerialize( ref reader );
		}

		public void Serialize( ref PacketWriter ar )
		{
			m_accountInfo.Serialize( ref ar );
		}
	}
}
