/*
 * Defines the packet classes of the HS_C_Packet set, covering chat, shop lists and purchases, ads,
 * bill checks and world entry. Each class holds public fields and offers three ways to fill them:
 * an empty constructor, a constructor that copies its ref arguments, and a constructor that pulls
 * each field from a PacketReader. Serialize pushes the same fields into a PacketWriter in the same
 * order. The two methods must stay mirror images, because reads carry no field tags and are
 * positional. Nested structures (ChatMsgInfo, W2Item and the W2Selling types) handle their own
 * layout through their own Serialize and UnSerialize calls. Lists go on the wire as a UInt16 count
 * followed by that many entries.
 */
using System; 
using System.Collections.Generic;
using PelveVio;
using TypeDefine; 

namespace HS_C_Packet {

/// <summary>
/// Chat line sent with a community type byte, then sender and message strings, in that order on the
/// wire.
/// </summary>
public class PKT_C2HS_CHAT_MSG {
	public Byte m_communityType = 0;
	public String m_sender;
	public String m_chatMsg;

	/// <summary>
	/// Leaves m_communityType at 0 and both strings null; the reader constructor chains here before
	/// filling fields.
	/// </summary>
	public PKT_C2HS_CHAT_MSG() {}

	/// <summary>
	/// The ref parameters are only read here; each value is assigned to the matching field.
	/// </summary>
	public PKT_C2HS_CHAT_MSG(
		ref Byte communityType,
		ref String sender,
		ref String chatMsg ){
		m_communityType = communityType;
		m_sender = sender;
		m_chatMsg = chatMsg;
	}

	/// <summary>
	/// Reads must run in exactly the order Serialize writes: byte, sender, message. Swapping any
	/// two would misread every later field.
	/// </summary>
	public PKT_C2HS_CHAT_MSG( ref PacketReader reader ) : this(){

		reader.Read( out m_communityType );
		reader.Read( out m_sender );
		reader.Read( out m_chatMsg );
	}

	/// <summary>
	/// Write order here defines the wire layout the reader constructor expects.
	/// </summary>
	public void Serialize( ref PacketWriter ar ){
		ar.Write( m_communityType );
		ar.Write( m_sender );
		ar.Write( m_chatMsg );
	}
}

/// <summary>
/// Reply carrying a single ChatMsgInfo; the packet's layout is whatever ChatMsgInfo.Serialize
/// produces.
/// </summary>
public class PKT_HS2C_CHAT_MSG {
	public ChatMsgInfo m_chatMsg = new ChatMsgInfo();

	public PKT_HS2C_CHAT_MSG() {}

	public PKT_HS2C_CHAT_MSG(
		ref ChatMsgInfo chatMsg ){
		m_chatMsg = chatMsg;
	}

	/// <summary>
	/// m_chatMsg already holds a fresh ChatMsgInfo from its initializer, so UnSerialize fills that
	/// instance in place rather than creating one.
	/// </summary>
	public PKT_HS2C_CHAT_MSG( ref PacketReader reader ) : this(){

		m_chatMsg.UnSerialize( ref reader );
	}

	public void Serialize( ref PacketWriter ar ){
		m_chatMsg.Serialize( ref ar );
	}
}

/// <summary>
/// Chat line with an attached W2Item: the layout is community type, then the item's own encoding,
/// then sender and message.
/// </summary>
public class PKT_C2HS_CHAT_MSG_ITEM {
	public Byte m_communityType = 0;
	public W2Item m_item = new W2Item();
	public String m_sender;
	public String m_chatMsg;

	public PKT_C2HS_CHAT_MSG_ITEM() {}

	public PKT_C2HS_CHAT_MSG_ITEM(
		ref Byte communityType,
		ref W2Item item,
		ref String sender,
		ref String chatMsg ){
		m_communityType = communityType;
		m_item = item;
		m_sender = sender;
		m_chatMsg = chatMsg;
	}

	/// <summary>
	/// The item is decoded between the type byte and the sender, so W2Item.UnSerialize must consume
	/// exactly what W2Item.Serialize wrote. Otherwise the sender string starts at the wrong place.
	/// </summary>
	public PKT_C2HS_CHAT_MSG_ITEM( ref PacketReader reader ) : this(){

		reader.Read( out m_communityType );
		m_item.UnSerialize( ref reader );
		reader.Read( out m_sender );
		reader.Read( out m_chatMsg );
	}

	public void Serialize( ref PacketWriter ar ){
		ar.Write( m_communityType );
		m_item.Serialize( ref ar );
		ar.Write( m_sender );
		ar.Write( m_chatMsg );
	}
}

/// <summary>
/// Reply form of the item chat: the item's encoding first, then the ChatMsgInfo encoding, with no
/// extra fields between them.
/// </summary>
public class PKT_HS2C_CHAT_MSG_ITEM {
	public W2Item m_item = new W2Item();
	public ChatMsgInfo m_chatMsg = new ChatMsgInfo();

	public PKT_HS2C_CHAT_MSG_ITEM() {}

	public PKT_HS2C_CHAT_MSG_ITEM(
		ref W2Item item,
		ref ChatMsgInfo chatMsg ){
		m_item = item;
		m_chatMsg = chatMsg;
	}

	/// <summary>
	/// Both nested objects come from field initializers and are filled in place, item first, to
	/// match Serialize.
	/// </summary>
	public PKT_HS2C_CHAT_MSG_ITEM( ref PacketReader reader ) : this(){

		m_item.UnSerialize( ref reader );
		m_chatMsg.UnSerialize( ref reader );
	}

	public void Serialize( ref PacketWriter ar ){
		m_item.Serialize( ref ar );
		m_chatMsg.Serialize( ref ar );
	}
}

/// <summary>
/// Shop entry request; the whole payload is one UInt32 task id.
/// </summary>
public class PKT_C2HS_ENTER_SHOP {
	public UInt32 m_taskId = 0;

	public PKT_C2HS_ENTER_SHOP() {}

	public PKT_C2HS_ENTER_SHOP(
		ref UInt32 taskId ){
		m_taskId = taskId;
	}

	public PKT_C2HS_ENTER_SHOP( ref PacketReader reader ) : this(){

		reader.Read( out m_taskId );
	}

	public void Serialize( ref PacketWriter ar ){
		ar.Write( m_taskId );
	}
}

/// <summary>
/// Shop item list sent as a UInt16 count followed by each W2SellingItem's own encoding.
/// </summary>
public class PKT_HS2C_SELLING_ITEM_LIST {
	// Custom Type Array
	public List<W2SellingItem> m_sellingItems = new List<W2SellingItem>();

	public PKT_HS2C_SELLING_ITEM_LIST() {}

	public PKT_HS2C_SELLING_ITEM_LIST(
		ref List<W2SellingItem> sellingItems ){
		m_sellingItems = sellingItems;
	}

	/// <summary>
	/// The list from the field initializer is replaced by a new one. Example: a count of 3 yields
	/// three W2SellingItem objects, each built empty and then filled from the reader in turn. A
	/// count of 0 leaves the list empty.
	/// </summary>
	public PKT_HS2C_SELLING_ITEM_LIST( ref PacketReader reader ) : this(){

		m_sellingItems = new List<W2SellingItem>();
		UInt16 cnt0 = 0;
		reader.Read( out cnt0 );
		for( UInt16 i=0; i<cnt0; i++ ){
			W2SellingItem s = new W2SellingItem();
			s.UnSerialize( ref reader );
			m_sellingItems.Add( s );
		}
	}

	/// <summary>
	/// The count goes out as a UInt16, so the list must hold at most 65535 entries for the prefix
	/// to match. The loop writes exactly arCnt0 entries using the same UInt16 index type.
	/// </summary>
	public void Serialize( ref PacketWriter ar ){
		UInt16 arCnt0 = (UInt16)m_sellingItems.Count;
		ar.Write( arCnt0 );
		for( UInt16 i=0; i<arCnt0; i++ ){
			W2SellingItem s = m_sellingItems[i];
			s.Serialize( ref ar );
		}
	}
}

/// <summary>
/// Shop entry reply carrying only a result byte; ID links the class to its HS_C_Protocol entry.
/// </summary>
public class PKT_HS2C_ENTER_SHOP {
	public const ushort ID = (ushort)HS_C_Protocol.HS2C_ENTER_SHOP;
	/// <summary>
	/// Values are numbered from 0: SUCCESS = 0, UNKNOWN_ERROR = 1, DUPULICATE_PACKET = 2.
	/// </summary>
	public enum Result : byte {
		SUCCESS,
		UNKNOWN_ERROR,
		DUPULICATE_PACKET,
	};

	/// <summary>
	/// Holds a Result value as a raw byte, so callers convert with a cast such as (Result)m_result.
	/// The default 0 reads as SUCCESS.
	/// </summary>
	public Byte m_result = 0;

	public PKT_HS2C_ENTER_SHOP() {}

	public PKT_HS2C_ENTER_SHOP(
		ref Byte result ){
		m_result = result;
	}

	public PKT_HS2C_ENTER_SHOP( ref PacketReader reader ) : this(){

		reader.Read( out m_result );
	}

	public void Serialize( ref PacketWriter ar ){
		ar.Write( m_result );
	}
}

/// <summary>
/// Same wire layout as PKT_C2HS_ENTER_SHOP: one UInt32 task id.
/// </summary>
public class PKT_C2HS_ENTER_PACKAGE_SHOP {
	public UInt32 m_taskId = 0;

	public PKT_C2HS_ENTER_PACKAGE_SHOP() {}

	public PKT_C2HS_ENTER_PACKAGE_SHOP(
		ref UInt32 taskId ){
		m_taskId = taskId;
	}

	public PKT_C2HS_ENTER_PACKAGE_SHOP( ref PacketReader reader ) : this(){

		reader.Read( out m_taskId );
	}

	public void Serialize( ref PacketWriter ar ){
		ar.Write( m_taskId );
	}
}

/// <summary>
/// Package list with the same count-prefixed layout as the item list, but with W2SellingPackageData
/// entries.
/// </summary>
public class PKT_HS2C_SELLING_PACKAGE_LIST {
	// Custom Type Array
	public List<W2SellingPackageData> m_sellingPackageList = new List<W2SellingPackageData>();

	public PKT_HS2C_SELLING_PACKAGE_LIST() {}

	public PKT_HS2C_SELLING_PACKAGE_LIST(
		ref List<W2SellingPackageData> sellingPackageList ){
		m_sellingPackageList = sellingPackageList;
	}

	/// <summary>
	/// Each entry is created empty and filled by its own UnSerialize. The number read is the UInt16
	/// prefix, so 0 gives an empty list.
	/// </summary>
	public PKT_HS2C_SELLING_PACKAGE_LIST( ref PacketReader reader ) : this(){

		m_sellingPackageList = new List<W2SellingPackageData>();
		UInt16 cnt0 = 0;
		reader.Read( out cnt0 );
		for( UInt16 i=0; i<cnt0; i++ ){
			W2SellingPackageData s = new W2SellingPackageData();
			s.UnSerialize( ref reader );
			m_sellingPackageList.Add( s );
		}
	}

	/// <summary>
	/// Count is cast to UInt16 and written first; the list must not exceed 65535 entries.
	/// </summary>
	public void Serialize( ref PacketWriter ar ){
		UInt16 arCnt0 = (UInt16)m_sellingPackageList.Count;
		ar.Write( arCnt0 );
		for( UInt16 i=0; i<arCnt0; i++ ){
			W2SellingPackageData s = m_sellingPackageList[i];
			s.Serialize( ref ar );
		}
	}
}

/// <summary>
/// Mercenary list using the same UInt16 count prefix followed by W2SellingMercenary encodings.
/// </summary>
public class PKT_HS2C_SELLING_MERCENARY_LIST {
	// Custom Type Array
	public List<W2SellingMercenary> m_sellingMercenaryList = new List<W2SellingMercenary>();

	public PKT_HS2C_SELLING_MERCENARY_LIST() {}

	public PKT_HS2C_SELLING_MERCENARY_LIST(
		ref List<W2SellingMercenary> sellingMercenaryList ){
		m_sellingMercenaryList = sellingMercenaryList;
	}

	/// <summary>
	/// Builds a fresh list and appends entries in wire order, so index positions match the sender's
	/// list.
	/// </summary>
	public PKT_HS2C_SELLING_MERCENARY_LIST( ref PacketReader reader ) : this(){

		m_sellingMercenaryList = new List<W2SellingMercenary>();
		UInt16 cnt0 = 0;
		reader.Read( out cnt0 );
		for( UInt16 i=0; i<cnt0; i++ ){
			W2SellingMercenary s = new W2SellingMercenary();
			s.UnSerialize( ref reader );
			m_sellingMercenaryList.Add( s );
		}
	}

	/// <summary>
	/// Writes the UInt16 count first, then each entry in list order.
	/// </summary>
	public void Serialize( ref PacketWriter ar ){
		UInt16 arCnt0 = (UInt16)m_sellingMercenaryList.Count;
		ar.Write( arCnt0 );
		for( UInt16 i=0; i<arCnt0; i++ ){
			W2SellingMercenary s = m_sellingMercenaryList[i];
			s.Serialize( ref ar );
		}
	}
}

/// <summary>
/// Package shop entry reply; its Result numbering matches PKT_HS2C_ENTER_SHOP's (0, 1, 2).
/// </summary>
public class PKT_HS2C_ENTER_PACKAGE_SHOP {
	public const ushort ID = (ushort)HS_C_Protocol.HS2C_ENTER_PACKAGE_SHOP;
	public enum Result : byte {
		SUCCESS,
		UNKNOWN_ERROR,
		DUPULICATE_PACKET,
	};

	public Byte m_result = 0;

	public PKT_HS2C_ENTER_PACKAGE_SHOP() {}

	public PKT_HS2C_ENTER_PACKAGE_SHOP(
		ref Byte result ){
		m_result = result;
	}

	public PKT_HS2C_ENTER_PACKAGE_SHOP( ref PacketReader reader ) : this(){

		reader.Read( out m_result );
	}

	public void Serialize( ref PacketWriter ar ){
		ar.Write( m_result );
	}
}

/// <summary>
/// Mileage shop entry request: one UInt32 task id.
/// </summary>
public class PKT_C2HS_ENTER_MILEAGE_SHOP {
	public UInt32 m_taskId = 0;

	public PKT_C2HS_ENTER_MILEAGE_SHOP() {}

	public PKT_C2HS_ENTER_MILEAGE_SHOP(
		ref UInt32 taskId ){
		m_taskId = taskId;
	}

	public PKT_C2HS_ENTER_MILEAGE_SHOP( ref PacketReader reader ) : this(){

		reader.Read( out m_taskId );
	}

	public void Serialize( ref PacketWriter ar ){
		ar.Write( m_taskId );
	}
}

/// <summary>
/// Uses the same element type and layout as PKT_HS2C_SELLING_ITEM_LIST, so the two packets'
/// payloads are byte-for-byte interchangeable.
/// </summary>
public class PKT_HS2C_SELLING_MILEAGE_LIST {
	// Custom Type Array
	public List<W2SellingItem> m_sellingItems = new List<W2SellingItem>();

	public PKT_HS2C_SELLING_MILEAGE_LIST() {}

	public PKT_HS2C_SELLING_MILEAGE_LIST(
		ref List<W2SellingItem> sellingItems ){
		m_sellingItems = sellingItems;
	}

	/// <summary>
	/// Reads a UInt16 count, then that many W2SellingItem encodings, into a new list.
	/// </summary>
	public PKT_HS2C_SELLING_MILEAGE_LIST( ref PacketReader reader ) : this(){

		m_sellingItems = new List<W2SellingItem>();
		UInt16 cnt0 = 0;
		reader.Read( out cnt0 );
		for( UInt16 i=0; i<cnt0; i++ ){
			W2SellingItem s = new W2SellingItem();
			s.UnSerialize( ref reader );
			m_sellingItems.Add( s );
		}
	}

	/// <summary>
	/// Writes the count as UInt16 and then each item, mirroring the reader constructor.
	/// </summary>
	public void Serialize( ref PacketWriter ar ){
		UInt16 arCnt0 = (UInt16)m_sellingItems.Count;
		ar.Write( arCnt0 );
		for( UInt16 i=0; i<arCnt0; i++ ){
			W2SellingItem s = m_sellingItems[i];
			s.Serialize( ref ar );
		}
	}
}

/// <summary>
/// Mileage shop entry reply; the result byte follows the Result enum below.
/// </summary>
public class PKT_HS2C_ENTER_MILEAGE_SHOP {
	public const ushort ID = (ushort)HS_C_Protocol.HS2C_ENTER_MILEAGE_SHOP;
	public enum Result : byte {
		SUCCESS,
		UNKNOWN_ERROR,
		DUPULICATE_PACKET,
	};

	public Byte m_result = 0;

	public PKT_HS2C_ENTER_MILEAGE_SHOP() {}

	public PKT_HS2C_ENTER_MILEAGE_SHOP(
		ref Byte result ){
		m_result = result;
	}

	public PKT_HS2C_ENTER_MILEAGE_SHOP( ref PacketReader reader ) : this(){

		reader.Read( out m_result );
	}

	public void Serialize( ref PacketWriter ar ){
		ar.Write( m_result );
	}
}

/// <summary>
/// Ad start request: UInt32 task id, then Int32 shop index.
/// </summary>
public class PKT_C2HS_BEGIN_AD {
	public UInt32 m_taskId = 0;
	public Int32 m_shopIdx = 0;

	public PKT_C2HS_BEGIN_AD() {}

	public PKT_C2HS_BEGIN_AD(
		ref UInt32 taskId,
		ref Int32 shopIdx ){
		m_taskId = taskId;
		m_shopIdx = shopIdx;
	}

	public PKT_C2HS_BEGIN_AD( ref PacketReader reader ) : this(){

		reader.Read( out m_taskId );
		reader.Read( out m_shopIdx );
	}

	public void Serialize( ref PacketWriter ar ){
		ar.Write( m_taskId );
		ar.Write( m_shopIdx );
	}
}

/// <summary>
/// Ad start reply carrying the result byte and the shop index, in that order.
/// </summary>
public class PKT_HS2C_BEGIN_AD {
	/// <summary>
	/// The blank line does not restart numbering: BEGINING_AD = 3 and NOT_HAVE_TICKET = 4 follow
	/// DUPULICATE_PACKET = 2.
	/// </summary>
	public enum Result : byte {
		SUCCESS,
		UNKNOWN_ERROR,
		DUPULICATE_PACKET,

		BEGINING_AD,
		NOT_HAVE_TICKET,
	};

	public Byte m_result = 0;
	public Int32 m_shopIdx = 0;

	public PKT_HS2C_BEGIN_AD() {}

	public PKT_HS2C_BEGIN_AD(
		ref Byte result,
		ref Int32 shopIdx ){
		m_result = result;
		m_shopIdx = shopIdx;
	}

	public PKT_HS2C_BEGIN_AD( ref PacketReader reader ) : this(){

		reader.Read( out m_result );
		reader.Read( out m_shopIdx );
	}

	public void Serialize( ref PacketWriter ar ){
		ar.Write( m_result );
		ar.Write( m_shopIdx );
	}
}

/// <summary>
/// Ad end message that carries its own result byte alongside the task id and shop index.
/// </summary>
public class PKT_C2HS_END_AD {
	/// <summary>
	/// SUCCESS = 0, NOT_HAVE_AD = 1; this enum is separate from the reply enums, so the same byte
	/// means different things per class.
	/// </summary>
	public enum Result : byte {
		SUCCESS,
		NOT_HAVE_AD,
	};

	public UInt32 m_taskId = 0;
	public Byte m_result = 0;
	public Int32 m_shopIdx = 0;

	public PKT_C2HS_END_AD() {}

	public PKT_C2HS_END_AD(
		ref UInt32 taskId,
		ref Byte result,
		ref Int32 shopIdx ){
		m_taskId = taskId;
		m_result = result;
		m_shopIdx = shopIdx;
	}

	/// <summary>
	/// Order is task id, result byte, shop index; it differs from PKT_HS2C_BEGIN_AD, where the
	/// result comes first.
	/// </summary>
	public PKT_C2HS_END_AD( ref PacketReader reader ) : this(){

		reader.Read( out m_taskId );
		reader.Read( out m_result );
		reader.Read( out m_shopIdx );
	}

	public void Serialize( ref PacketWriter ar ){
		ar.Write( m_taskId );
		ar.Write( m_result );
		ar.Write( m_shopIdx );
	}
}

/// <summary>
/// Ad end reply: result byte followed by an Int32 named m_remainADTicket.
/// </summary>
public class PKT_HS2C_END_AD {
	public const ushort ID = (ushort)HS_C_Protocol.HS2C_END_AD;
	/// <summary>
	/// FAILED is value 3, after the three shared values 0 to 2.
	/// </summary>
	public enum Result : byte {
		SUCCESS,
		UNKNOWN_ERROR,
		DUPULICATE_PACKET,
		FAILED,
	};

	public Byte m_result = 0;
	public Int32 m_remainADTicket = 0;

	public PKT_HS2C_END_AD() {}

	public PKT_HS2C_END_AD(
		ref Byte result,
		ref Int32 remainADTicket ){
		m_result = result;
		m_remainADTicket = remainADTicket;
	}

	public PKT_HS2C_END_AD( ref PacketReader reader ) : this(){

		reader.Read( out m_result );
		reader.Read( out m_remainADTicket );
	}

	public void Serialize( ref PacketWriter ar ){
		ar.Write( m_result );
		ar.Write( m_remainADTicket );
	}
}

/// <summary>
/// Buy request: UInt32 task id, then Int32 shop index.
/// </summary>
public class PKT_C2HS_BUY_SHOP_ITEM {
	public UInt32 m_taskId = 0;
	public Int32 m_shopIdx = 0;

	public PKT_C2HS_BUY_SHOP_ITEM() {}

	public PKT_C2HS_BUY_SHOP_ITEM(
		ref UInt32 taskId,
		ref Int32 shopIdx ){
		m_taskId = taskId;
		m_shopIdx = shopIdx;
	}

	public PKT_C2HS_BUY_SHOP_ITEM( ref PacketReader reader ) : this(){

		reader.Read( out m_taskId );
		reader.Read( out m_shopIdx );
	}

	public void Serialize( ref PacketWriter ar ){
		ar.Write( m_taskId );
		ar.Write( m_shopIdx );
	}
}

/// <summary>
/// Buy reply with a single result byte.
/// </summary>
public class PKT_HS2C_BUY_SHOP_ITEM {
	public const ushort ID = (ushort)HS_C_Protocol.HS2C_BUY_SHOP_ITEM;
	/// <summary>
	/// Numbering: NOT_MONEY = 3, OVER_MAX_MAIL = 4, REQUEST_CHECK_VILL = 5, ERROR_CONDITION = 6.
	/// The blank line does not change the count.
	/// </summary>
	public enum Result : byte {
		SUCCESS,
		UNKNOWN_ERROR,
		DUPULICATE_PACKET,
		NOT_MONEY,
		OVER_MAX_MAIL,
		REQUEST_CHECK_VILL,

		ERROR_CONDITION,
	};

	public Byte m_result = 0;

	public PKT_HS2C_BUY_SHOP_ITEM() {}

	public PKT_HS2C_BUY_SHOP_ITEM(
		ref Byte result ){
		m_result = result;
	}

	public PKT_HS2C_BUY_SHOP_ITEM( ref PacketReader reader ) : this(){

		reader.Read( out m_result );
	}

	public void Serialize( ref PacketWriter ar ){
		ar.Write( m_result );
	}
}

/// <summary>
/// Same layout as PKT_C2HS_BUY_SHOP_ITEM; only the index field's name differs.
/// </summary>
public class PKT_C2HS_BUY_SHOP_ITEM_BY_MILEAGE {
	public UInt32 m_taskId = 0;
	public Int32 m_mileageshopIdx = 0;

	public PKT_C2HS_BUY_SHOP_ITEM_BY_MILEAGE() {}

	public PKT_C2HS_BUY_SHOP_ITEM_BY_MILEAGE(
		ref UInt32 taskId,
		ref Int32 mileageshopIdx ){
		m_taskId = taskId;
		m_mileageshopIdx = mileageshopIdx;
	}

	public PKT_C2HS_BUY_SHOP_ITEM_BY_MILEAGE( ref PacketReader reader ) : this(){

		reader.Read( out m_taskId );
		reader.Read( out m_mileageshopIdx );
	}

	public void Serialize( ref PacketWriter ar ){
		ar.Write( m_taskId );
		ar.Write( m_mileageshopIdx );
	}
}

/// <summary>
/// Package buy request: UInt32 task id, then Int32 package index.
/// </summary>
public class PKT_C2HS_BUY_SHOP_PACKAGE_ITEM {
	public UInt32 m_taskId = 0;
	public Int32 m_shopPackageIdx = 0;

	public PKT_C2HS_BUY_SHOP_PACKAGE_ITEM() {}

	public PKT_C2HS_BUY_SHOP_PACKAGE_ITEM(
		ref UInt32 taskId,
		ref Int32 shopPackageIdx ){
		m_taskId = taskId;
		m_shopPackageIdx = shopPackageIdx;
	}

	public PKT_C2HS_BUY_SHOP_PACKAGE_ITEM( ref PacketReader reader ) : this(){

		reader.Read( out m_taskId );
		reader.Read( out m_shopPackageIdx );
	}

	public void Serialize( ref PacketWriter ar ){
		ar.Write( m_taskId );
		ar.Write( m_shopPackageIdx );
	}
}

/// <summary>
/// Package buy reply: result byte, then a UInt64 package id.
/// </summary>
public class PKT_HS2C_BUY_SHOP_PACKAGE_ITEM {
	public const ushort ID = (ushort)HS_C_Protocol.HS2C_BUY_SHOP_PACKAGE_ITEM;
	/// <summary>
	/// Here HAVE_SAME_ITEM = 5 and REQUEST_CHECK_VILL = 6, while in PKT_HS2C_BUY_SHOP_ITEM
	/// REQUEST_CHECK_VILL is 5. Decode each result byte with its own class's enum.
	/// </summary>
	public enum Result : byte {
		SUCCESS,
		UNKNOWN_ERROR,
		DUPULICATE_PACKET,
		NOT_MONEY,
		OVER_MAX_MAIL,
		HAVE_SAME_ITEM,
		REQUEST_CHECK_VILL,
	};

	public Byte m_result = 0;
	public UInt64 m_packageId = 0;

	public PKT_HS2C_BUY_SHOP_PACKAGE_ITEM() {}

	public PKT_HS2C_BUY_SHOP_PACKAGE_ITEM(
		ref Byte result,
		ref UInt64 packageId ){
		m_result = result;
		m_packageId = packageId;
	}

	/// <summary>
	/// Result byte is read before the UInt64 id, matching Serialize.
	/// </summary>
	public PKT_HS2C_BUY_SHOP_PACKAGE_ITEM( ref PacketReader reader ) : this(){

		reader.Read( out m_result );
		reader.Read( out m_packageId );
	}

	public void Serialize( ref PacketWriter ar ){
		ar.Write( m_result );
		ar.Write( m_packageId );
	}
}

/// <summary>
/// Slot purchase request: UInt32 task id, then Int32 shop index.
/// </summary>
public class PKT_C2HS_BUY_SHOP_SLOT {
	public UInt32 m_taskId = 0;
	public Int32 m_shopIdx = 0;

	public PKT_C2HS_BUY_SHOP_SLOT() {}

	public PKT_C2HS_BUY_SHOP_SLOT(
		ref UInt32 taskId,
		ref Int32 shopIdx ){
		m_taskId = taskId;
		m_shopIdx = shopIdx;
	}

	public PKT_C2HS_BUY_SHOP_SLOT( ref PacketReader reader ) : this(){

		reader.Read( out m_taskId );
		reader.Read( out m_shopIdx );
	}

	public void Serialize( ref PacketWriter ar ){
		ar.Write( m_taskId );
		ar.Write( m_shopIdx );
	}
}

/// <summary>
/// Slot purchase reply with three Result values (0 to 2) and four counts.
/// </summary>
public class PKT_HS2C_BUY_SHOP_SLOT {
	public const ushort ID = (ushort)HS_C_Protocol.HS2C_BUY_SHOP_SLOT;
	public enum Result : byte {
		SUCCESS,
		UNKNOWN_ERROR,
		DUPULICATE_PACKET,
	};

	/// <summary>
	/// Wire order is result, storage slots, travel bag slots, presets, rune pages; the reader
	/// constructor and Serialize both follow it.
	/// </summary>
	public Byte m_result = 0;
	public Int32 m_storageSlotCount = 0;
	public Int32 m_travelBagSlotCount = 0;
	public Int32 m_presetCount = 0;
	public Int32 m_runePageCount = 0;

	public PKT_HS2C_BUY_SHOP_SLOT() {}

	public PKT_HS2C_BUY_SHOP_SLOT(
		ref Byte result,
		ref Int32 storageSlotCount,
		ref Int32 travelBagSlotCount,
		ref Int32 presetCount,
		ref Int32 runePageCount ){
		m_result = result;
		m_storageSlotCount = storageSlotCount;
		m_travelBagSlotCount = travelBagSlotCount;
		m_presetCount = presetCount;
		m_runePageCount = runePageCount;
	}

	/// <summary>
	/// Five fields are read back in the same sequence Serialize writes them; inserting a field
	/// requires the same change in both places.
	/// </summary>
	public PKT_HS2C_BUY_SHOP_SLOT( ref PacketReader reader ) : this(){

		reader.Read( out m_result );
		reader.Read( out m_storageSlotCount );
		reader.Read( out m_travelBagSlotCount );
		reader.Read( out m_presetCount );
		reader.Read( out m_runePageCount );
	}

	public void Serialize( ref PacketWriter ar ){
		ar.Write( m_result );
		ar.Write( m_storageSlotCount );
		ar.Write( m_travelBagSlotCount );
		ar.Write( m_presetCount );
		ar.Write( m_runePageCount );
	}
}

/// <summary>
/// Carries a UInt64 transaction id followed by a product id string.
/// </summary>
public class PKT_HS2C_CREATE_BILL {
	public UInt64 m_transactionId = 0;
	public String m_productId;

	public PKT_HS2C_CREATE_BILL() {}

	public PKT_HS2C_CREATE_BILL(
		ref UInt64 transactionId,
		ref String productId ){
		m_transactionId = transactionId;
		m_productId = productId;
	}

	public PKT_HS2C_CREATE_BILL( ref PacketReader reader ) : this(){

		reader.Read( out m_transactionId );
		reader.Read( out m_productId );
	}

	public void Serialize( ref PacketWriter ar ){
		ar.Write( m_transactionId );
		ar.Write( m_productId );
	}
}

/// <summary>
/// Bill check request: task id, shop index, then the purchase data and signature strings.
/// </summary>
public class PKT_C2HS_CHECK_BILL {
	public UInt32 m_taskId = 0;
	public Int32 m_shopIdx = 0;
	public String m_purchaseData;
	public String m_signature;

	public PKT_C2HS_CHECK_BILL() {}

	public PKT_C2HS_CHECK_BILL(
		ref UInt32 taskId,
		ref Int32 shopIdx,
		ref String purchaseData,
		ref String signature ){
		m_taskId = taskId;
		m_shopIdx = shopIdx;
		m_purchaseData = purchaseData;
		m_signature = signature;
	}

	/// <summary>
	/// The two strings follow the fixed-size fields; their order (purchase data before signature)
	/// must match Serialize.
	/// </summary>
	public PKT_C2HS_CHECK_BILL( ref PacketReader reader ) : this(){

		reader.Read( out m_taskId );
		reader.Read( out m_shopIdx );
		reader.Read( out m_purchaseData );
		reader.Read( out m_signature );
	}

	public void Serialize( ref PacketWriter ar ){
		ar.Write( m_taskId );
		ar.Write( m_shopIdx );
		ar.Write( m_purchaseData );
		ar.Write( m_signature );
	}
}

/// <summary>
/// Variant carrying a transaction id and product id (as in PKT_HS2C_CREATE_BILL) plus an order id,
/// instead of purchase data and signature.
/// </summary>
public class PKT_C2HS_CHECK_BILL_DEV {
	public UInt32 m_taskId = 0;
	public Int32 m_shopIdx = 0;
	public UInt64 m_transactionId = 0;
	public String m_productId;
	public String m_orderId;

	public PKT_C2HS_CHECK_BILL_DEV() {}

	public PKT_C2HS_CHECK_BILL_DEV(
		ref UInt32 taskId,
		ref Int32 shopIdx,
		ref UInt64 transactionId,
		ref String productId,
		ref String orderId ){
		m_taskId = taskId;
		m_shopIdx = shopIdx;
		m_transactionId = transactionId;
		m_productId = productId;
		m_orderId = orderId;
	}

	/// <summary>
	/// Five reads in the order task id, shop index, transaction id, product id, order id.
	/// </summary>
	public PKT_C2HS_CHECK_BILL_DEV( ref PacketReader reader ) : this(){

		reader.Read( out m_taskId );
		reader.Read( out m_shopIdx );
		reader.Read( out m_transactionId );
		reader.Read( out m_productId );
		reader.Read( out m_orderId );
	}

	public void Serialize( ref PacketWriter ar ){
		ar.Write( m_taskId );
		ar.Write( m_shopIdx );
		ar.Write( m_transactionId );
		ar.Write( m_productId );
		ar.Write( m_orderId );
	}
}

/// <summary>
/// Bill check reply: result byte, product id, order id.
/// </summary>
public class PKT_HS2C_CHECK_BILL {
	/// <summary>
	/// ALREADY_CONSUM is value 3.
	/// </summary>
	public enum Result : byte {
		SUCCESS,
		UNKNOWN_ERROR,
		DUPULICATE_PACKET,
		ALREADY_CONSUM,
	};

	public Byte m_result = 0;
	public String m_productId;
	public String m_orderId;

	public PKT_HS2C_CHECK_BILL() {}

	public PKT_HS2C_CHECK_BILL(
		ref Byte result,
		ref String productId,
		ref String orderId ){
		m_result = result;
		m_productId = productId;
		m_orderId = orderId;
	}

	public PKT_HS2C_CHECK_BILL( ref PacketReader reader ) : this(){

		reader.Read( out m_result );
		reader.Read( out m_productId );
		reader.Read( out m_orderId );
	}

	public void Serialize( ref PacketWriter ar ){
		ar.Write( m_result );
		ar.Write( m_productId );
		ar.Write( m_orderId );
	}
}

/// <summary>
/// Payload is only the UInt32 task id.
/// </summary>
public class PKT_C2HS_CHECK_BILL_IOS_START {
	public UInt32 m_taskId = 0;

	public PKT_C2HS_CHECK_BILL_IOS_START() {}

	public PKT_C2HS_CHECK_BILL_IOS_START(
		ref UInt32 taskId ){
		m_taskId = taskId;
	}

	public PKT_C2HS_CHECK_BILL_IOS_START( ref PacketReader reader ) : this(){

		reader.Read( out m_taskId );
	}

	public void Serialize( ref PacketWriter ar ){
		ar.Write( m_taskId );
	}
}

/// <summary>
/// Carries one string in m_receipt_partial next to the task id. Unlike PKT_C2HS_CHECK_BILL it has
/// no shop index, which appears in PKT_C2HS_CHECK_BILL_IOS_END instead.
/// </summary>
public class PKT_C2HS_CHECK_BILL_IOS {
	public UInt32 m_taskId = 0;
	public String m_receipt_partial;

	public PKT_C2HS_CHECK_BILL_IOS() {}

	public PKT_C2HS_CHECK_BILL_IOS(
		ref UInt32 taskId,
		ref String receipt_partial ){
		m_taskId = taskId;
		m_receipt_partial = receipt_partial;
	}

	public PKT_C2HS_CHECK_BILL_IOS( ref PacketReader reader ) : this(){

		reader.Read( out m_taskId );
		reader.Read( out m_receipt_partial );
	}

	public void Serialize( ref PacketWriter ar ){
		ar.Write( m_taskId );
		ar.Write( m_receipt_partial );
	}
}

/// <summary>
/// Task id and shop index, in the same layout as PKT_C2HS_BUY_SHOP_ITEM.
/// </summary>
public class PKT_C2HS_CHECK_BILL_IOS_END {
	public UInt32 m_taskId = 0;
	public Int32 m_shopIdx = 0;

	public PKT_C2HS_CHECK_BILL_IOS_END() {}

	public PKT_C2HS_CHECK_BILL_IOS_END(
		ref UInt32 taskId,
		ref Int32 shopIdx ){
		m_taskId = taskId;
		m_shopIdx = shopIdx;
	}

	public PKT_C2HS_CHECK_BILL_IOS_END( ref PacketReader reader ) : this(){

		reader.Read( out m_taskId );
		reader.Read( out m_shopIdx );
	}

	public void Serialize( ref PacketWriter ar ){
		ar.Write( m_taskId );
		ar.Write( m_shopIdx );
	}
}

/// <summary>
/// Reply with result byte and product id; unlike PKT_HS2C_CHECK_BILL it has no order id.
/// </summary>
public class PKT_HS2C_CHECK_BILL_IOS {
	/// <summary>
	/// Same numbering as PKT_HS2C_CHECK_BILL.Result, with ALREADY_CONSUM = 3.
	/// </summary>
	public enum Result : byte {
		SUCCESS,
		UNKNOWN_ERROR,
		DUPULICATE_PACKET,
		ALREADY_CONSUM,
	};

	public Byte m_result = 0;
	public String m_productId;

	public PKT_HS2C_CHECK_BILL_IOS() {}

	public PKT_HS2C_CHECK_BILL_IOS(
		ref Byte result,
		ref String productId ){
		m_result = result;
		m_productId = productId;
	}

	public PKT_HS2C_CHECK_BILL_IOS( ref PacketReader reader ) : this(){

		reader.Read( out m_result );
		reader.Read( out m_productId );
	}

	public void Serialize( ref PacketWriter ar ){
		ar.Write( m_result );
		ar.Write( m_productId );
	}
}

/// <summary>
/// World entry request: UInt32 task id, then two UInt16 fields, floor id and m_moebiusFlag.
/// </summary>
public class PKT_C2HS_ENTER_WORLD {
	public UInt32 m_taskId = 0;
	public UInt16 m_floorId = 0;
	public UInt16 m_moebiusFlag = 0;

	public PKT_C2HS_ENTER_WORLD() {}

	public PKT_C2HS_ENTER_WORLD(
		ref UInt32 taskId,
		ref UInt16 floorId,
		ref UInt16 moebiusFlag ){
		m_taskId = taskId;
		m_floorId = floorId;
		m_moebiusFlag = moebiusFlag;
	}

	/// <summary>
	/// Both UInt16 fields are read after the task id; floor id must come before m_moebiusFlag.
	/// </summary>
	public PKT_C2HS_ENTER_WORLD( ref PacketReader reader ) : this(){

		reader.Read( out m_taskId );
		reader.Read( out m_floorId );
		reader.Read( out m_moebiusFlag );
	}

	public void Serialize( ref PacketWriter ar ){
		ar.Write( m_taskId );
		ar.Write( m_floorId );
		ar.Write( m_moebiusFlag );
	}
}

/// <summary>
/// World entry reply: result byte and the UInt16 floor id.
/// </summary>
public class PKT_HS2C_ENTER_WORLD {
	public const ushort ID = (ushort)HS_C_Protocol.HS2C_ENTER_WORLD;
	/// <summary>
	/// EXISTS_TEMP_INVENTORY = 3 and NEED_WARP_STONE = 4 extend the shared values 0 to 2.
	/// </summary>
	public enum Result : byte {
		SUCCESS,
		UNKNOWN_ERROR,
		DUPULICATE_PACKET,
		EXISTS_TEMP_INVENTORY,
		NEED_WARP_STONE,
	};

	public Byte m_result = 0;
	public UInt16 m_floorId = 0;

	public PKT_HS2C_ENTER_WORLD() {}

	public PKT_HS2C_ENTER_WORLD(
		ref Byte result,
		ref UInt16 floorId ){
		m_result = result;
		m_floorId = floorId;
	}

	public PKT_HS2C_ENTER_WORLD( ref PacketReader reader ) : this(){

		reader.Read( out m_result );
		reader.Read( out m_floorId );
	}

	public void Serialize( ref PacketWriter ar ){
		ar.Write( m_result );
		ar.Write( m_floorId );
	}
}

/// <summary>
/// Sends a count-prefixed list of W2MonsterInfo entries held in m_dropItemInfo; ID ties it to
/// HS_C_Protocol.HS2C_DROP_ITEM_COUNT.
/// </summary>
public class PKT_HS2C_DROP_ITEM_COUNT {
	public const ushort ID = (ushort)HS_C_Protocol.HS2C_DROP_ITEM_COUNT;
	// Custom Type Array
	public List<W2MonsterInfo> m_dropItemInfo = new List<W2MonsterInfo>();

	public PKT_HS2C_DROP_ITEM_COUNT() {}

	public PKT_HS2C_DROP_ITEM_COUNT(
		ref List<W2MonsterInfo> dropItemInfo ){
		m_dropItemInfo = dropItemInfo;
	}

	/// <summary>
	/// A UInt16 count is read first; each W2MonsterInfo is filled by its own UnSerialize and
	/// appended in order.
	/// </summary>
	public PKT_HS2C_DROP_ITEM_COUNT( ref PacketReader reader ) : this(){

		m_dropItemInfo = new List<W2MonsterInfo>();
		UInt16 cnt0 = 0;
		reader.Read( out cnt0 );
		for( UInt16 i=0; i<cnt0; i++ ){
			W2MonsterInfo s = new W2MonsterInfo();
			s.UnSerialize( ref reader );
			m_dropItemInfo.Add( s );
		}
	}

	/// <summary>
	/// The count is written as UInt16, so the list must hold 65535 entries or fewer for the prefix
	/// to describe it.
	/// </summary>
	public void Serialize( ref PacketWriter ar ){
		UInt16 arCnt0 = (UInt16)m_dropItemInfo.Count;
		ar.Write( arCnt0 );
		for( UInt16 i=0; i<arCnt0; i++ ){
			W2MonsterInfo s = m_dropItemInfo[i];
			s.Serialize( ref ar );
		}
	}
}


} // namespace
