using FR_C_Packet;
using PelveVio;
using Xunit;

/// <summary>
/// Packets read back what they write: the wire order of Serialize and the ref PacketReader
/// constructor must agree, or the other side reads garbage.
/// </summary>
public class PacketTests
{
	static PacketReader ReadBack(ref PacketWriter writer)
	{
		byte[] bytes = writer.GetBuffer.StreamBuffer;
		return new PacketReader(ref bytes, writer.GetBuffer.Offset, writer.CurrentIndex);
	}

	[Fact]
	public void ServerInfoReplyOfTheLoginChainKeepsEveryField()
	{
		string ip = "127.0.0.1";
		uint port = 20001;
		ulong accountId = 0x1122334455667788UL;
		int otpKey = -123456;
		uint roomIndex = 7;
		PKT_FR2C_W2_SERVER_INFO sent = new PKT_FR2C_W2_SERVER_INFO(ref ip, ref port, ref accountId, ref otpKey, ref roomIndex);

		PacketWriter writer = new PacketWriter(new SendBuffer());
		sent.Serialize(ref writer);
		PacketReader reader = ReadBack(ref writer);
		PKT_FR2C_W2_SERVER_INFO read = new PKT_FR2C_W2_SERVER_INFO(ref reader);

		Assert.Equal(ip, read.m_ip);
		Assert.Equal(port, read.m_port);
		Assert.Equal(accountId, read.m_accountID);
		Assert.Equal(otpKey, read.m_optKey);
		Assert.Equal(roomIndex, read.m_hostRoomIndex);
	}
}
