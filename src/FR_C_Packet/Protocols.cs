namespace FR_C_Packet
{
	/// <summary>
	/// The front-server reply numbers the sign-in tasks match on. Each value is the FR_C_Protocol
	/// member of the same name.
	/// </summary>
	public enum Protocols
	{
		FR2C_ACCOUNT_LINKED_IOS_NEW = (int)FR_C_Protocol.FR2C_ACCOUNT_LINKED_IOS_NEW,
		FR2C_AUTH_CHECK_NEW = (int)FR_C_Protocol.FR2C_AUTH_CHECK_NEW,
		FR2C_CLAUSE_CHECK = (int)FR_C_Protocol.FR2C_CLAUSE_CHECK,
		FR2C_DELETE_GUEST_INFO = (int)FR_C_Protocol.FR2C_DELETE_GUEST_INFO,
		FR2C_ENTER_W2_WORLD = (int)FR_C_Protocol.FR2C_ENTER_W2_WORLD,
	}
}
