/*
 * Defines message bodies for item, random box, achievement and ranking exchanges, each class
 * holding public fields and converting them to and from bytes. Every class with fields follows one
 * pattern: a field-setting constructor fills it, Serialize appends the fields to a PacketWriter,
 * and the PacketReader constructor rebuilds the same fields by reading them back in the identical
 * order. Lists travel as a UInt16 element count followed by the elements, and nested TypeDefine
 * values write and read themselves through their own Serialize and UnSerialize. Classes are paired
 * by name, C2HS_ and HS2C_ with a shared suffix, and most HS2C_ classes begin with a one-byte
 * result code.
 */
using System;
using System.Collections.Generic;
using HS_C_Packet;
using PelveVio;

namespace HS_C_Packet
{
	/// <summary>
	/// Body is only a list of TypeDefine.W2RandomBoxResultWraper entries: a UInt16 count followed
	/// by each entry's own serialized bytes, with no result byte in front.
	/// </summary>
	public class PKT_HS2C_OPEN_RANDOM_BOX_ITEM_LIST
	{
		/// <summary>
		/// Starts as an empty list, so a default-constructed instance serializes as a zero count
		/// and nothing else.
		/// </summary>
		public List<TypeDefine.W2RandomBoxResultWraper>		m_openBoxResult = new List<TypeDefine.W2RandomBoxResultWraper>();
		
		public PKT_HS2C_OPEN_RANDOM_BOX_ITEM_LIST()	{}
		/// <summary>
		/// Keeps the caller's List object itself rather than a copy, so entries added to that list
		/// before Serialize runs are sent as well.
		/// </summary>
		public PKT_HS2C_OPEN_RANDOM_BOX_ITEM_LIST(ref List<TypeDefine.W2RandomBoxResultWraper>	openBoxResult)	{	m_openBoxResult = openBoxResult;	}
		/// <summary>
		/// Reads the UInt16 count first, then creates a fresh entry for each of that many slots and
		/// lets it consume its own bytes through UnSerialize; a count of 0 leaves the list empty.
		/// This order must mirror Serialize exactly, or every later read starts on the wrong byte.
		/// </summary>
		public PKT_HS2C_OPEN_RANDOM_BOX_ITEM_LIST(ref PacketReader reader) : this() {	unchecked	{	m_openBoxResult = new List<TypeDefine.W2RandomBoxResultWraper>();	UInt16 unListSize0 = 0;	reader.Read( out unListSize0 );	for (UInt16 unListCount0 = 0 ; unListCount0 < unListSize0 ; ++unListCount0)	{				TypeDefine.W2RandomBoxResultWraper openBoxResult = new TypeDefine.W2RandomBoxResultWraper(); openBoxResult.UnSerialize(ref reader); m_openBoxResult.Add(openBoxResult);	}	}	}
		/// <summary>
		/// The count is narrowed to UInt16 inside unchecked, so a list longer than 65535 wraps:
		/// with 65540 entries the count becomes 4 and the loop writes only the first 4 entries,
		/// keeping count and body consistent. The list must be non-null because Count is read.
		/// </summary>
		public void Serialize(ref PacketWriter ar)	{	unchecked	{	UInt16 nCountm_openBoxResult = (UInt16)m_openBoxResult.Count;	ar.Write( (UInt16)nCountm_openBoxResult );	for (UInt16 i = 0 ; i < nCountm_openBoxResult; ++i)	{	TypeDefine.W2RandomBoxResultWraper f = m_openBoxResult[(int)i];	f.Serialize(ref ar);	}	}	}
	}		
}    

namespace HS_C_Packet	
{
    /// <summary>
    /// Body is a single result byte.
    /// </summary>
    public class PKT_HS2C_OPEN_RANDOM_BOX	
    {	
        /// <summary>
        /// Members take values from 0 in declaration order: SUCCESS is 0, UNKNOWN_ERROR 1,
        /// DUPULICATE_PACKET 2. These numbers are what travel in m_result, so inserting or
        /// reordering members changes the meaning of bytes already exchanged.
        /// </summary>
        public enum Result : byte	
        {    	
            SUCCESS,
			UNKNOWN_ERROR,
			DUPULICATE_PACKET,			 	
        };
		
		/// <summary>
		/// Stored as a raw byte rather than as Result, so callers cast between the two; the reader
		/// accepts any byte value, including ones with no matching member.
		/// </summary>
		public byte							m_result;

		
		public PKT_HS2C_OPEN_RANDOM_BOX()	{}
		public PKT_HS2C_OPEN_RANDOM_BOX(ref byte	result)	{	m_result = result;	}
		public PKT_HS2C_OPEN_RANDOM_BOX(ref PacketReader reader) : this() {	unchecked	{	reader.Read( out m_result );	}	}
		public void Serialize(ref PacketWriter ar)	{	unchecked	{	ar.Write( m_result );	}	}
	}		
}    


namespace HS_C_Packet	
{
    /// <summary>
    /// Fixed-size body with no list: a UInt64 item id followed by two Int32 values, written and
    /// read in that order.
    /// </summary>
    public class PKT_C2HS_USE_ITEM	
    {	
		public UInt64						m_itemId;
		public Int32						m_useSeqNumber;
		public Int32						m_useCount;

		public PKT_C2HS_USE_ITEM()
		{
        }

		/// <summary>
		/// The ref parameters are only copied into the fields; nothing is written back to the
		/// caller's variables.
		/// </summary>
		public PKT_C2HS_USE_ITEM(ref UInt64	itemId, ref Int32	useSeqNumber, ref Int32	useCount)
		{
			m_itemId = itemId; 
			m_useSeqNumber = useSeqNumber; 
			m_useCount = useCount; 
        }

		/// <summary>
		/// Chains to this() so field initializers run first, then reads the three fields in exactly
		/// the order Serialize writes them.
		/// </summary>
		public PKT_C2HS_USE_ITEM(ref PacketReader reader) : this()
		{
			unchecked
			{
				reader.Read( out m_itemId );
				reader.Read( out m_useSeqNumber );
				reader.Read( out m_useCount );
			}
		}

		public void Serialize(ref PacketWriter ar)
		{
			unchecked
			{
				ar.Write( m_itemId );
				ar.Write( m_useSeqNumber );
				ar.Write( m_useCount );
			}
        }
    }
}

namespace HS_C_Packet	
{
    /// <summary>
    /// Body is the result byte followed by the bytes of one TypeDefine.W2SimpleItem.
    /// </summary>
    public class PKT_HS2C_USE_ITEM	
    {	
        /// <summary>
        /// Same numbering as the other result enums, plus DUPULICATE_USE with value 3.
        /// </summary>
        public enum Result : byte	
        {    	
            SUCCESS,
			UNKNOWN_ERROR,
			DUPULICATE_PACKET,
			DUPULICATE_USE			 	
        };
		
		public byte							m_result;
		/// <summary>
		/// Created by its initializer so the reader constructor has an instance to UnSerialize
		/// into.
		/// </summary>
		public TypeDefine.W2SimpleItem		m_usedObject = new TypeDefine.W2SimpleItem();

		
		public PKT_HS2C_USE_ITEM()	{}
		public PKT_HS2C_USE_ITEM(ref byte	result, ref TypeDefine.W2SimpleItem	usedObject)	{	m_result = result; m_usedObject = usedObject;	}
		/// <summary>
		/// The result byte comes before the nested item, matching Serialize; how many bytes the
		/// item consumes is decided by its own UnSerialize.
		/// </summary>
		public PKT_HS2C_USE_ITEM(ref PacketReader reader) : this() {	unchecked	{	reader.Read( out m_result );	m_usedObject.UnSerialize(ref reader);	}	}
		public void Serialize(ref PacketWriter ar)	{	unchecked	{	ar.Write( m_result );	m_usedObject.Serialize(ref ar);	}	}
	}		
}    

namespace HS_C_Packet	
{
    /// <summary>
    /// Fixed-size body: a UInt32 task id, then an Int32 buff index.
    /// </summary>
    public class PKT_C2HS_USE_SPECIAL_ITEM	
    {	
		public UInt32						m_taskId;
		public Int32						m_buffIndex;

		public PKT_C2HS_USE_SPECIAL_ITEM()
		{
        }

		public PKT_C2HS_USE_SPECIAL_ITEM(ref UInt32	taskId, ref Int32	buffIndex)
		{
			m_taskId = taskId; 
			m_buffIndex = buffIndex; 
        }

		public PKT_C2HS_USE_SPECIAL_ITEM(ref PacketReader reader) : this()
		{
			unchecked
			{
				reader.Read( out m_taskId );
				reader.Read( out m_buffIndex );
			}
		}

		public void Serialize(ref PacketWriter ar)
		{
			unchecked
			{
				ar.Write( m_taskId );
				ar.Write( m_buffIndex );
			}
        }
    }
}

namespace HS_C_Packet	
{
    public class PKT_HS2C_USE_SPECIAL_ITEM	
    {	
        /// <summary>
        /// Only three classes in this set expose an Id constant; each is the HS_C_Protocol value
        /// narrowed to ushort, and because it is const its value is copied into any code that reads
        /// it when that code is compiled.
        /// </summary>
        public const ushort Id = (ushort)HS_C_Protocol.HS2C_USE_SPECIAL_ITEM;
        /// <summary>
        /// Values run from SUCCESS 0 to NOT_HAVE_MONEY 4.
        /// </summary>
        public enum Result : byte	
        {    	
            SUCCESS,
			UNKNOWN_ERROR,
			DUPULICATE_PACKET,
			DUPULICATE_USE,
			NOT_HAVE_MONEY			 	
        };
		
		public byte							m_result;
		public UInt64						m_buffId;

		
		public PKT_HS2C_USE_SPECIAL_ITEM()	{}
		public PKT_HS2C_USE_SPECIAL_ITEM(ref byte	result, ref UInt64	buffId)	{	m_result = result; m_buffId = buffId;	}
		/// <summary>
		/// Reads the result byte and then the UInt64 buff id, the same order Serialize uses.
		/// </summary>
		public PKT_HS2C_USE_SPECIAL_ITEM(ref PacketReader reader) : this() {	unchecked	{	reader.Read( out m_result );	reader.Read( out m_buffId );	}	}
		public void Serialize(ref PacketWriter ar)	{	unchecked	{	ar.Write( m_result );	ar.Write( m_buffId );	}	}
	}		
}    

namespace HS_C_Packet	
{
    /// <summary>
    /// Layout is a UInt32 task id, a UInt16 count, then one UInt64 per item. With task 7 and ids 10
    /// and 20 the writer receives 7, count 2, 10, 20 in that sequence.
    /// </summary>
    public class PKT_C2HS_SELL_ITEM	
    {	
		public UInt32						m_taskId;
		public List<UInt64>					m_itemIds;

		/// <summary>
		/// Unlike the list fields elsewhere, m_itemIds has no initializer and is created here; the
		/// ref constructor does not chain to this(), so it holds exactly the list passed in, and
		/// Serialize needs that list to be non-null.
		/// </summary>
		public PKT_C2HS_SELL_ITEM()	{		m_itemIds = new List<UInt64>();	}
		public PKT_C2HS_SELL_ITEM(ref UInt32	taskId, ref List<UInt64>	itemIds)	{			m_taskId = taskId; 			m_itemIds = itemIds; 	}
		/// <summary>
		/// m_taskId is read before the count because Serialize writes it first; the list built here
		/// replaces the one this() just created.
		/// </summary>
		public PKT_C2HS_SELL_ITEM(ref PacketReader reader) : this()	{	unchecked	{	reader.Read( out m_taskId );		m_itemIds = new List<UInt64>();	UInt16 unListSize0 = 0;	reader.Read( out unListSize0 );	for (UInt16 unListCount0 = 0 ; unListCount0 < unListSize0 ; ++unListCount0)	{	UInt64 itemIds;		reader.Read( out itemIds ); m_itemIds.Add(itemIds);	}	}	}
		public void Serialize(ref PacketWriter ar)	{	unchecked	{	ar.Write( m_taskId );		UInt16 nCountm_itemIds = (UInt16)m_itemIds.Count;	ar.Write( (UInt16)nCountm_itemIds );	for (UInt16 i = 0 ; i < nCountm_itemIds; ++i)	{	ar.Write( m_itemIds[(int)i] );	}	}	}
    }    
}    


namespace HS_C_Packet	
{
    /// <summary>
    /// Layout is the result byte, an Int32 gold amount, then a UInt16 count and that many UInt64
    /// item ids.
    /// </summary>
    public class PKT_HS2C_SELL_ITEM	
    {	
        public enum Result : byte	
        {    	
            SUCCESS,
			UNKNOWN_ERROR,
			DUPULICATE_PACKET,
			/// <summary>
			/// EXITS_LOCKED_ITEM has value 3, after the three shared codes.
			/// </summary>
			EXITS_LOCKED_ITEM			 	
        };
		
		public byte							m_result;
		public Int32						m_getGold;
		public List<UInt64>					m_itemIds = new List<UInt64>();

		
		public PKT_HS2C_SELL_ITEM()	{}
		public PKT_HS2C_SELL_ITEM(ref byte	result, ref Int32	getGold, ref List<UInt64>	itemIds)	{	m_result = result; m_getGold = getGold; m_itemIds = itemIds;	}
		/// <summary>
		/// Each id is read into a local and appended, so the list order follows the byte order on
		/// the wire.
		/// </summary>
		public PKT_HS2C_SELL_ITEM(ref PacketReader reader) : this() {	unchecked	{	reader.Read( out m_result );	reader.Read( out m_getGold );	m_itemIds = new List<UInt64>();	UInt16 unListSize0 = 0;	reader.Read( out unListSize0 );	for (UInt16 unListCount0 = 0 ; unListCount0 < unListSize0 ; ++unListCount0)	{	UInt64 itemIds;	reader.Read( out itemIds ); m_itemIds.Add(itemIds);	}	}	}
		public void Serialize(ref PacketWriter ar)	{	unchecked	{	ar.Write( m_result );	ar.Write( m_getGold );	UInt16 nCountm_itemIds = (UInt16)m_itemIds.Count;	ar.Write( (UInt16)nCountm_itemIds );	for (UInt16 i = 0 ; i < nCountm_itemIds; ++i)	{	ar.Write( m_itemIds[(int)i] );	}	}	}
	}		
}    

namespace HS_C_Packet	
{
    /// <summary>
    /// Same byte layout as PKT_C2HS_SELL_ITEM: task id, UInt16 count, UInt64 ids.
    /// </summary>
    public class PKT_C2HS_DECOMPOSITION_ITEM	
    {	
		public UInt32						m_taskId;
		public List<UInt64>					m_itemIds;

		public PKT_C2HS_DECOMPOSITION_ITEM()	{		m_itemIds = new List<UInt64>();	}
		public PKT_C2HS_DECOMPOSITION_ITEM(ref UInt32	taskId, ref List<UInt64>	itemIds)	{			m_taskId = taskId; 			m_itemIds = itemIds; 	}
		public PKT_C2HS_DECOMPOSITION_ITEM(ref PacketReader reader) : this()	{	unchecked	{	reader.Read( out m_taskId );		m_itemIds = new List<UInt64>();	UInt16 unListSize0 = 0;	reader.Read( out unListSize0 );	for (UInt16 unListCount0 = 0 ; unListCount0 < unListSize0 ; ++unListCount0)	{	UInt64 itemIds;		reader.Read( out itemIds ); m_itemIds.Add(itemIds);	}	}	}
		public void Serialize(ref PacketWriter ar)	{	unchecked	{	ar.Write( m_taskId );		UInt16 nCountm_itemIds = (UInt16)m_itemIds.Count;	ar.Write( (UInt16)nCountm_itemIds );	for (UInt16 i = 0 ; i < nCountm_itemIds; ++i)	{	ar.Write( m_itemIds[(int)i] );	}	}	}
    }    
}    


namespace HS_C_Packet	
{
    /// <summary>
    /// Body holds two separate lists after the result byte: item ids first, then full
    /// TypeDefine.W2Item entries.
    /// </summary>
    public class PKT_HS2C_DECOMPOSITION_ITEM	
    {	
        public enum Result : byte	
        {    	
            SUCCESS,
			UNKNOWN_ERROR,
			DUPULICATE_PACKET,
			EXITS_LOCKED_ITEM			 	
        };
		
		public byte							m_result;
		public List<UInt64>					m_itemIds = new List<UInt64>();
		public List<TypeDefine.W2Item>		m_getItems = new List<TypeDefine.W2Item>();

		
		public PKT_HS2C_DECOMPOSITION_ITEM()	{}
		public PKT_HS2C_DECOMPOSITION_ITEM(ref byte	result, ref List<UInt64>	itemIds, ref List<TypeDefine.W2Item>	getItems)	{	m_result = result; m_itemIds = itemIds; m_getItems = getItems;	}
		/// <summary>
		/// Each list has its own UInt16 count. Example: result 0, count 2, two UInt64 ids, count 1,
		/// one W2Item body. The second loop reuses the counter name unListCount0 but compares
		/// against unListSize1, so the two counts stay independent.
		/// </summary>
		public PKT_HS2C_DECOMPOSITION_ITEM(ref PacketReader reader) : this() {	unchecked	{	reader.Read( out m_result );	m_itemIds = new List<UInt64>();	UInt16 unListSize0 = 0;	reader.Read( out unListSize0 );	for (UInt16 unListCount0 = 0 ; unListCount0 < unListSize0 ; ++unListCount0)	{	UInt64 itemIds;	reader.Read( out itemIds ); m_itemIds.Add(itemIds);	}	m_getItems = new List<TypeDefine.W2Item>();	UInt16 unListSize1 = 0;	reader.Read( out unListSize1 );	for (UInt16 unListCount0 = 0 ; unListCount0 < unListSize1 ; ++unListCount0)	{				TypeDefine.W2Item getItems = new TypeDefine.W2Item(); getItems.UnSerialize(ref reader); m_getItems.Add(getItems);	}	}	}
		/// <summary>
		/// Writes the id list before the item list, the order the reader expects; each count is
		/// narrowed to UInt16 on its own, so one long list does not change the other's count.
		/// </summary>
		public void Serialize(ref PacketWriter ar)	{	unchecked	{	ar.Write( m_result );	UInt16 nCountm_itemIds = (UInt16)m_itemIds.Count;	ar.Write( (UInt16)nCountm_itemIds );	for (UInt16 i = 0 ; i < nCountm_itemIds; ++i)	{	ar.Write( m_itemIds[(int)i] );	}	UInt16 nCountm_getItems = (UInt16)m_getItems.Count;	ar.Write( (UInt16)nCountm_getItems );	for (UInt16 i = 0 ; i < nCountm_getItems; ++i)	{	TypeDefine.W2Item f = m_getItems[(int)i];	f.Serialize(ref ar);	}	}	}
	}		
}    

namespace HS_C_Packet	
{
    /// <summary>
    /// Fixed-size body: UInt32 task id, UInt16 preset index, UInt16 equip slot, UInt64 item id, in
    /// that order on both sides.
    /// </summary>
    public class PKT_C2HS_EQUIP_ITEM	
    {	
		public UInt32						m_taskId;
		public UInt16						m_presetIndex;
		public UInt16						m_equipSlot;
		public UInt64						m_itemId;

		public PKT_C2HS_EQUIP_ITEM()
		{
        }

		public PKT_C2HS_EQUIP_ITEM(ref UInt32	taskId, ref UInt16	presetIndex, ref UInt16	equipSlot, ref UInt64	itemId)
		{
			m_taskId = taskId; 
			m_presetIndex = presetIndex; 
			m_equipSlot = equipSlot; 
			m_itemId = itemId; 
        }

		public PKT_C2HS_EQUIP_ITEM(ref PacketReader reader) : this()
		{
			unchecked
			{
				reader.Read( out m_taskId );
				reader.Read( out m_presetIndex );
				reader.Read( out m_equipSlot );
				reader.Read( out m_itemId );
			}
		}

		public void Serialize(ref PacketWriter ar)
		{
			unchecked
			{
				ar.Write( m_taskId );
				ar.Write( m_presetIndex );
				ar.Write( m_equipSlot );
				ar.Write( m_itemId );
			}
        }
    }
}

namespace HS_C_Packet	
{
    /// <summary>
    /// Body is the result byte followed by two W2Item bodies back to back, with no count between
    /// them.
    /// </summary>
    public class PKT_HS2C_EQUIP_ITEM	
    {	
        public enum Result : byte	
        {    	
            SUCCESS,
			UNKNOWN_ERROR,
			DUPULICATE_PACKET			 	
        };
		
		public byte							m_result;
		public TypeDefine.W2Item			m_equipItem = new TypeDefine.W2Item();
		public TypeDefine.W2Item			m_storageItem = new TypeDefine.W2Item();

		
		public PKT_HS2C_EQUIP_ITEM()	{}
		public PKT_HS2C_EQUIP_ITEM(ref byte	result, ref TypeDefine.W2Item	equipItem, ref TypeDefine.W2Item	storageItem)	{	m_result = result; m_equipItem = equipItem; m_storageItem = storageItem;	}
		/// <summary>
		/// m_equipItem must be read before m_storageItem to mirror Serialize; changing the order on
		/// one side only would load each item from the other's bytes.
		/// </summary>
		public PKT_HS2C_EQUIP_ITEM(ref PacketReader reader) : this() {	unchecked	{	reader.Read( out m_result );	m_equipItem.UnSerialize(ref reader);	m_storageItem.UnSerialize(ref reader);	}	}
		public void Serialize(ref PacketWriter ar)	{	unchecked	{	ar.Write( m_result );	m_equipItem.Serialize(ref ar);	m_storageItem.Serialize(ref ar);	}	}
	}		
}    

namespace HS_C_Packet	
{
    /// <summary>
    /// Fixed-size body: a UInt32 task id, then a UInt64 item id.
    /// </summary>
    public class PKT_C2HS_UNEQUIP_ITEM	
    {	
		public UInt32						m_taskId;
		public UInt64						m_itemId;

		public PKT_C2HS_UNEQUIP_ITEM()
		{
        }

		public PKT_C2HS_UNEQUIP_ITEM(ref UInt32	taskId, ref UInt64	itemId)
		{
			m_taskId = taskId; 
			m_itemId = itemId; 
        }

		public PKT_C2HS_UNEQUIP_ITEM(ref PacketReader reader) : this()
		{
			unchecked
			{
				reader.Read( out m_taskId );
				reader.Read( out m_itemId );
			}
		}

		public void Serialize(ref PacketWriter ar)
		{
			unchecked
			{
				ar.Write( m_taskId );
				ar.Write( m_itemId );
			}
        }
    }
}

namespace HS_C_Packet	
{
    /// <summary>
    /// Result byte then a UInt64 item id; NOT_HAVE_STORAGE has value 3.
    /// </summary>
    public class PKT_HS2C_UNEQUIP_ITEM	
    {	
        public enum Result : byte	
        {    	
            SUCCESS,
			UNKNOWN_ERROR,
			DUPULICATE_PACKET,
			NOT_HAVE_STORAGE			 	
        };
		
		public byte							m_result;
		public UInt64						m_itemId;

		
		public PKT_HS2C_UNEQUIP_ITEM()	{}
		public PKT_HS2C_UNEQUIP_ITEM(ref byte	result, ref UInt64	itemId)	{	m_result = result; m_itemId = itemId;	}
		public PKT_HS2C_UNEQUIP_ITEM(ref PacketReader reader) : this() {	unchecked	{	reader.Read( out m_result );	reader.Read( out m_itemId );	}	}
		public void Serialize(ref PacketWriter ar)	{	unchecked	{	ar.Write( m_result );	ar.Write( m_itemId );	}	}
	}		
}    

namespace HS_C_Packet	
{
    /// <summary>
    /// Fixed-size body: a UInt32 task id, then a UInt64 costume id.
    /// </summary>
    public class PKT_C2HS_EQUIP_COSTUME_ITEM	
    {	
		public UInt32						m_taskId;
		public UInt64						m_costumeId;

		public PKT_C2HS_EQUIP_COSTUME_ITEM()
		{
        }

		public PKT_C2HS_EQUIP_COSTUME_ITEM(ref UInt32	taskId, ref UInt64	costumeId)
		{
			m_taskId = taskId; 
			m_costumeId = costumeId; 
        }

		public PKT_C2HS_EQUIP_COSTUME_ITEM(ref PacketReader reader) : this()
		{
			unchecked
			{
				reader.Read( out m_taskId );
				reader.Read( out m_costumeId );
			}
		}

		public void Serialize(ref PacketWriter ar)
		{
			unchecked
			{
				ar.Write( m_taskId );
				ar.Write( m_costumeId );
			}
        }
    }
}

namespace HS_C_Packet	
{
    /// <summary>
    /// Result byte then the UInt64 costume id; one of the three classes with an Id constant.
    /// </summary>
    public class PKT_HS2C_EQUIP_COSTUME_ITEM	
    {	
        public const ushort Id = (ushort)HS_C_Protocol.HS2C_EQUIP_COSTUME_ITEM;
        public enum Result : byte	
        {    	
            SUCCESS,
			UNKNOWN_ERROR,
			DUPULICATE_PACKET			 	
        };
		
		public byte							m_result;
		public UInt64						m_costumeId;

		
		public PKT_HS2C_EQUIP_COSTUME_ITEM()	{}
		public PKT_HS2C_EQUIP_COSTUME_ITEM(ref byte	result, ref UInt64	costumeId)	{	m_result = result; m_costumeId = costumeId;	}
		public PKT_HS2C_EQUIP_COSTUME_ITEM(ref PacketReader reader) : this() {	unchecked	{	reader.Read( out m_result );	reader.Read( out m_costumeId );	}	}
		public void Serialize(ref PacketWriter ar)	{	unchecked	{	ar.Write( m_result );	ar.Write( m_costumeId );	}	}
	}		
}    

namespace HS_C_Packet	
{
    /// <summary>
    /// Byte layout is identical to PKT_C2HS_EQUIP_COSTUME_ITEM, so the body alone does not tell the
    /// two apart.
    /// </summary>
    public class PKT_C2HS_UNEQUIP_COSTUME_ITEM	
    {	
		public UInt32						m_taskId;
		public UInt64						m_costumeId;

		public PKT_C2HS_UNEQUIP_COSTUME_ITEM()
		{
        }

		public PKT_C2HS_UNEQUIP_COSTUME_ITEM(ref UInt32	taskId, ref UInt64	costumeId)
		{
			m_taskId = taskId; 
			m_costumeId = costumeId; 
        }

		public PKT_C2HS_UNEQUIP_COSTUME_ITEM(ref PacketReader reader) : this()
		{
			unchecked
			{
				reader.Read( out m_taskId );
				reader.Read( out m_costumeId );
			}
		}

		public void Serialize(ref PacketWriter ar)
		{
			unchecked
			{
				ar.Write( m_taskId );
				ar.Write( m_costumeId );
			}
        }
    }
}

namespace HS_C_Packet	
{
    /// <summary>
    /// Result byte then a UInt64 costume id; NOT_HAVE_STORAGE has value 3, as in the item unequip
    /// result.
    /// </summary>
    public class PKT_HS2C_UNEQUIP_COSTUME_ITEM	
    {	
        public enum Result : byte	
        {    	
            SUCCESS,
			UNKNOWN_ERROR,
			DUPULICATE_PACKET,
			NOT_HAVE_STORAGE			 	
        };
		
		public byte							m_result;
		public UInt64						m_costumeId;

		
		public PKT_HS2C_UNEQUIP_COSTUME_ITEM()	{}
		public PKT_HS2C_UNEQUIP_COSTUME_ITEM(ref byte	result, ref UInt64	costumeId)	{	m_result = result; m_costumeId = costumeId;	}
		public PKT_HS2C_UNEQUIP_COSTUME_ITEM(ref PacketReader reader) : this() {	unchecked	{	reader.Read( out m_result );	reader.Read( out m_costumeId );	}	}
		public void Serialize(ref PacketWriter ar)	{	unchecked	{	ar.Write( m_result );	ar.Write( m_costumeId );	}	}
	}		
}    

namespace HS_C_Packet	
{
    /// <summary>
    /// Same byte layout as PKT_C2HS_SELL_ITEM: task id, UInt16 count, UInt64 ids.
    /// </summary>
    public class PKT_C2HS_TRAVELBAG_TO_STORAGE_ITEM	
    {	
		public UInt32						m_taskId;
		public List<UInt64>					m_itemIds;

		public PKT_C2HS_TRAVELBAG_TO_STORAGE_ITEM()	{		m_itemIds = new List<UInt64>();	}
		public PKT_C2HS_TRAVELBAG_TO_STORAGE_ITEM(ref UInt32	taskId, ref List<UInt64>	itemIds)	{			m_taskId = taskId; 			m_itemIds = itemIds; 	}
		public PKT_C2HS_TRAVELBAG_TO_STORAGE_ITEM(ref PacketReader reader) : this()	{	unchecked	{	reader.Read( out m_taskId );		m_itemIds = new List<UInt64>();	UInt16 unListSize0 = 0;	reader.Read( out unListSize0 );	for (UInt16 unListCount0 = 0 ; unListCount0 < unListSize0 ; ++unListCount0)	{	UInt64 itemIds;		reader.Read( out itemIds ); m_itemIds.Add(itemIds);	}	}	}
		public void Serialize(ref PacketWriter ar)	{	unchecked	{	ar.Write( m_taskId );		UInt16 nCountm_itemIds = (UInt16)m_itemIds.Count;	ar.Write( (UInt16)nCountm_itemIds );	for (UInt16 i = 0 ; i < nCountm_itemIds; ++i)	{	ar.Write( m_itemIds[(int)i] );	}	}	}
    }    
}    


namespace HS_C_Packet	
{
    /// <summary>
    /// Result byte followed by a UInt16 count and that many UInt64 item ids.
    /// </summary>
    public class PKT_HS2C_TRAVELBAG_TO_STORAGE_ITEM	
    {	
        public enum Result : byte	
        {    	
            SUCCESS,
			UNKNOWN_ERROR,
			DUPULICATE_PACKET			 	
        };
		
		public byte							m_result;
		public List<UInt64>					m_itemIds = new List<UInt64>();

		
		public PKT_HS2C_TRAVELBAG_TO_STORAGE_ITEM()	{}
		public PKT_HS2C_TRAVELBAG_TO_STORAGE_ITEM(ref byte	result, ref List<UInt64>	itemIds)	{	m_result = result; m_itemIds = itemIds;	}
		public PKT_HS2C_TRAVELBAG_TO_STORAGE_ITEM(ref PacketReader reader) : this() {	unchecked	{	reader.Read( out m_result );	m_itemIds = new List<UInt64>();	UInt16 unListSize0 = 0;	reader.Read( out unListSize0 );	for (UInt16 unListCount0 = 0 ; unListCount0 < unListSize0 ; ++unListCount0)	{	UInt64 itemIds;	reader.Read( out itemIds ); m_itemIds.Add(itemIds);	}	}	}
		public void Serialize(ref PacketWriter ar)	{	unchecked	{	ar.Write( m_result );	UInt16 nCountm_itemIds = (UInt16)m_itemIds.Count;	ar.Write( (UInt16)nCountm_itemIds );	for (UInt16 i = 0 ; i < nCountm_itemIds; ++i)	{	ar.Write( m_itemIds[(int)i] );	}	}	}
	}		
}    

namespace HS_C_Packet	
{
    /// <summary>
    /// Body is a single UInt64 item id, with no task id in front, unlike most requests here.
    /// </summary>
    public class PKT_C2HS_QUESTION_REWARD_ITEM_QUEST	
    {	
		public UInt64						m_itemId;

		public PKT_C2HS_QUESTION_REWARD_ITEM_QUEST()
		{
        }

		public PKT_C2HS_QUESTION_REWARD_ITEM_QUEST(ref UInt64	itemId)
		{
			m_itemId = itemId; 
        }

		public PKT_C2HS_QUESTION_REWARD_ITEM_QUEST(ref PacketReader reader) : this()
		{
			unchecked
			{
				reader.Read( out m_itemId );
			}
		}

		public void Serialize(ref PacketWriter ar)
		{
			unchecked
			{
				ar.Write( m_itemId );
			}
        }
    }
}

namespace HS_C_Packet	
{
    /// <summary>
    /// Result byte then a UInt64 item id; IMPOSSIBLE has value 3.
    /// </summary>
    public class PKT_HS2C_QUESTION_REWARD_ITEM_QUEST	
    {	
        public enum Result : byte	
        {    	
            SUCCESS,
			UNKNOWN_ERROR,
			DUPULICATE_PACKET,
			IMPOSSIBLE			 	
        };
		
		public byte							m_result;
		public UInt64						m_itemId;

		
		public PKT_HS2C_QUESTION_REWARD_ITEM_QUEST()	{}
		public PKT_HS2C_QUESTION_REWARD_ITEM_QUEST(ref byte	result, ref UInt64	itemId)	{	m_result = result; m_itemId = itemId;	}
		public PKT_HS2C_QUESTION_REWARD_ITEM_QUEST(ref PacketReader reader) : this() {	unchecked	{	reader.Read( out m_result );	reader.Read( out m_itemId );	}	}
		public void Serialize(ref PacketWriter ar)	{	unchecked	{	ar.Write( m_result );	ar.Write( m_itemId );	}	}
	}		
}    

namespace HS_C_Packet	
{
    /// <summary>
    /// Fixed-size body: a UInt32 task id, then a UInt64 item id.
    /// </summary>
    public class PKT_C2HS_REWARD_ITEM_QUEST	
    {	
		public UInt32						m_taskId;
		public UInt64						m_itemId;

		public PKT_C2HS_REWARD_ITEM_QUEST()
		{
        }

		public PKT_C2HS_REWARD_ITEM_QUEST(ref UInt32	taskId, ref UInt64	itemId)
		{
			m_taskId = taskId; 
			m_itemId = itemId; 
        }

		public PKT_C2HS_REWARD_ITEM_QUEST(ref PacketReader reader) : this()
		{
			unchecked
			{
				reader.Read( out m_taskId );
				reader.Read( out m_itemId );
			}
		}

		public void Serialize(ref PacketWriter ar)
		{
			unchecked
			{
				ar.Write( m_taskId );
				ar.Write( m_itemId );
			}
        }
    }
}

namespace HS_C_Packet	
{
    /// <summary>
    /// Result byte then a UInt64 item id; CONDITION_FAIL_COUNT has value 3.
    /// </summary>
    public class PKT_HS2C_REWARD_ITEM_QUEST	
    {	
        public enum Result : byte	
        {    	
            SUCCESS,
			UNKNOWN_ERROR,
			DUPULICATE_PACKET,
			CONDITION_FAIL_COUNT			 	
        };
		
		public byte							m_result;
		public UInt64						m_itemId;

		
		public PKT_HS2C_REWARD_ITEM_QUEST()	{}
		public PKT_HS2C_REWARD_ITEM_QUEST(ref byte	result, ref UInt64	itemId)	{	m_result = result; m_itemId = itemId;	}
		public PKT_HS2C_REWARD_ITEM_QUEST(ref PacketReader reader) : this() {	unchecked	{	reader.Read( out m_result );	reader.Read( out m_itemId );	}	}
		public void Serialize(ref PacketWriter ar)	{	unchecked	{	ar.Write( m_result );	ar.Write( m_itemId );	}	}
	}		
}    

namespace HS_C_Packet	
{
    /// <summary>
    /// Has no fields and no reader constructor; Serialize writes nothing, so the body is empty.
    /// </summary>
    public class PKT_HS2C_RESET_ITEM_LIST	
    {	
		public PKT_HS2C_RESET_ITEM_LIST()	{}

		public void Serialize(ref PacketWriter ar)	{	}
	}		
}    

namespace HS_C_Packet	
{
    /// <summary>
    /// Same shape as PKT_HS2C_RESET_ITEM_LIST: no fields, no reader constructor, an empty body.
    /// </summary>
    public class PKT_HS2C_RESET_DROP_ITEM_LIST	
    {	
		public PKT_HS2C_RESET_DROP_ITEM_LIST()	{}

		public void Serialize(ref PacketWriter ar)	{	}
	}		
}    

namespace HS_C_Packet
{
	/// <summary>
	/// Body is a UInt16 count followed by that many TypeDefine.W2AchievementInfo bodies, with no
	/// result byte.
	/// </summary>
	public class PKT_HS2C_GET_ACHIEVEMENT_INFOS
	{
		public List<TypeDefine.W2AchievementInfo>		m_userAchievementInfo = new List<TypeDefine.W2AchievementInfo>();
		
		public PKT_HS2C_GET_ACHIEVEMENT_INFOS()	{}
		public PKT_HS2C_GET_ACHIEVEMENT_INFOS(ref List<TypeDefine.W2AchievementInfo>	userAchievementInfo)	{	m_userAchievementInfo = userAchievementInfo;	}
		/// <summary>
		/// Builds a fresh W2AchievementInfo per counted slot and lets it read its own bytes; a
		/// count of 0 yields an empty list.
		/// </summary>
		public PKT_HS2C_GET_ACHIEVEMENT_INFOS(ref PacketReader reader) : this() {	unchecked	{	m_userAchievementInfo = new List<TypeDefine.W2AchievementInfo>();	UInt16 unListSize0 = 0;	reader.Read( out unListSize0 );	for (UInt16 unListCount0 = 0 ; unListCount0 < unListSize0 ; ++unListCount0)	{				TypeDefine.W2AchievementInfo userAchievementInfo = new TypeDefine.W2AchievementInfo(); userAchievementInfo.UnSerialize(ref reader); m_userAchievementInfo.Add(userAchievementInfo);	}	}	}
		/// <summary>
		/// Counts above 65535 wrap under unchecked, and only that many leading entries are written,
		/// so count and body stay in step.
		/// </summary>
		public void Serialize(ref PacketWriter ar)	{	unchecked	{	UInt16 nCountm_userAchievementInfo = (UInt16)m_userAchievementInfo.Count;	ar.Write( (UInt16)nCountm_userAchievementInfo );	for (UInt16 i = 0 ; i < nCountm_userAchievementInfo; ++i)	{	TypeDefine.W2AchievementInfo f = m_userAchievementInfo[(int)i];	f.Serialize(ref ar);	}	}	}
	}		
}

namespace HS_C_Packet	
{
    /// <summary>
    /// No fields and no reader constructor; Serialize writes nothing.
    /// </summary>
    public class PKT_HS2C_GET_ACHIEVEMENT_INFOS_END	
    {	
		public PKT_HS2C_GET_ACHIEVEMENT_INFOS_END()	{}

		public void Serialize(ref PacketWriter ar)	{	}
	}		
}    

namespace HS_C_Packet
{
	/// <summary>
	/// Body is one W2AchievementInfo, with no count and no result byte.
	/// </summary>
	public class PKT_HS2C_UPDATE_ACHIEVEMENT_DATA
	{
		public TypeDefine.W2AchievementInfo		m_userAchievementInfo = new TypeDefine.W2AchievementInfo();
		
		public PKT_HS2C_UPDATE_ACHIEVEMENT_DATA()	{}
		public PKT_HS2C_UPDATE_ACHIEVEMENT_DATA(ref TypeDefine.W2AchievementInfo	userAchievementInfo)	{	m_userAchievementInfo = userAchievementInfo;	}
		/// <summary>
		/// UnSerialize fills the instance created by the field initializer, which runs through
		/// this() before this body.
		/// </summary>
		public PKT_HS2C_UPDATE_ACHIEVEMENT_DATA(ref PacketReader reader) : this() {	unchecked	{	m_userAchievementInfo.UnSerialize(ref reader);	}	}
		public void Serialize(ref PacketWriter ar)	{	unchecked	{	m_userAchievementInfo.Serialize(ref ar);	}	}
	}		
}

namespace HS_C_Packet	
{
    /// <summary>
    /// Fixed-size body: UInt32 task id, Int32 achieve type, Int32 reward count.
    /// </summary>
    public class PKT_C2HS_RECEIVE_ACHIEVEMENT_RECOMPENSE	
    {	
		public UInt32						m_taskId;
		public Int32						m_achieveType;
		public Int32						m_rewardCount;

		public PKT_C2HS_RECEIVE_ACHIEVEMENT_RECOMPENSE()
		{
        }

		public PKT_C2HS_RECEIVE_ACHIEVEMENT_RECOMPENSE(ref UInt32	taskId, ref Int32	achieveType, ref Int32	rewardCount)
		{
			m_taskId = taskId; 
			m_achieveType = achieveType; 
			m_rewardCount = rewardCount; 
        }

		public PKT_C2HS_RECEIVE_ACHIEVEMENT_RECOMPENSE(ref PacketReader reader) : this()
		{
			unchecked
			{
				reader.Read( out m_taskId );
				reader.Read( out m_achieveType );
				reader.Read( out m_rewardCount );
			}
		}

		public void Serialize(ref PacketWriter ar)
		{
			unchecked
			{
				ar.Write( m_taskId );
				ar.Write( m_achieveType );
				ar.Write( m_rewardCount );
			}
        }
    }
}

namespace HS_C_Packet	
{
    /// <summary>
    /// Result byte then an Int32 reward amount; one of the three classes with an Id constant.
    /// </summary>
    public class PKT_HS2C_RECEIVE_ACHIEVEMENT_RECOMPENSE	
    {	
        public const ushort Id = (ushort)HS_C_Protocol.HS2C_RECEIVE_ACHIEVEMENT_RECOMPENSE;
        public enum Result : byte	
        {    	
            SUCCESS,
			UNKNOWN_ERROR,
			DUPULICATE_PACKET			 	
        };
		
		public byte							m_result;
		public Int32						m_rewardDiamond;

		
		public PKT_HS2C_RECEIVE_ACHIEVEMENT_RECOMPENSE()	{}
		public PKT_HS2C_RECEIVE_ACHIEVEMENT_RECOMPENSE(ref byte	result, ref Int32	rewardDiamond)	{	m_result = result; m_rewardDiamond = rewardDiamond;	}
		public PKT_HS2C_RECEIVE_ACHIEVEMENT_RECOMPENSE(ref PacketReader reader) : this() {	unchecked	{	reader.Read( out m_result );	reader.Read( out m_rewardDiamond );	}	}
		public void Serialize(ref PacketWriter ar)	{	unchecked	{	ar.Write( m_result );	ar.Write( m_rewardDiamond );	}	}
	}		
}    

namespace HS_C_Packet	
{
    /// <summary>
    /// Fixed-size body: UInt32 task id, Int32 rank type, Int32 begin rank.
    /// </summary>
    public class PKT_C2HS_GET_RANKING	
    {	
		public UInt32						m_taskId;
		public Int32						m_rankType;
		public Int32						m_beginRank;

		public PKT_C2HS_GET_RANKING()
		{
        }

		public PKT_C2HS_GET_RANKING(ref UInt32	taskId, ref Int32	rankType, ref Int32	beginRank)
		{
			m_taskId = taskId; 
			m_rankType = rankType; 
			m_beginRank = beginRank; 
        }

		public PKT_C2HS_GET_RANKING(ref PacketReader reader) : this()
		{
			unchecked
			{
				reader.Read( out m_taskId );
				reader.Read( out m_rankType );
				reader.Read( out m_beginRank );
			}
		}

		public void Serialize(ref PacketWriter ar)
		{
			unchecked
			{
				ar.Write( m_taskId );
				ar.Write( m_rankType );
				ar.Write( m_beginRank );
			}
        }
    }
}

namespace HS_C_Packet	
{
    /// <summary>
    /// Body is an Int32 rank type, then a UInt16 count and that many TypeDefine.W2RankingInfo
    /// bodies, with no result byte.
    /// </summary>
    public class PKT_HS2C_RANKING_LIST	
    {	
		public Int32						m_rankType;
		public List<TypeDefine.W2RankingInfo>	m_rankInfos;

		/// <summary>
		/// The list is created in the constructor rather than by an initializer; the ref
		/// constructor does not chain here, so a null list passed to it would reach Serialize
		/// unchanged.
		/// </summary>
		public PKT_HS2C_RANKING_LIST()	{		m_rankInfos = new List<TypeDefine.W2RankingInfo>();	}
		public PKT_HS2C_RANKING_LIST(ref Int32	rankType, ref List<TypeDefine.W2RankingInfo>	rankInfos)	{			m_rankType = rankType; 			m_rankInfos = rankInfos; 	}
		/// <summary>
		/// Reads the rank type before the count, as Serialize writes it, then fills a new list that
		/// replaces the one from this().
		/// </summary>
		public PKT_HS2C_RANKING_LIST(ref PacketReader reader) : this()	{	unchecked	{	reader.Read( out m_rankType );		m_rankInfos = new List<TypeDefine.W2RankingInfo>();	UInt16 unListSize0 = 0;	reader.Read( out unListSize0 );	for (UInt16 unListCount0 = 0 ; unListCount0 < unListSize0 ; ++unListCount0)	{				TypeDefine.W2RankingInfo rankInfos = new TypeDefine.W2RankingInfo(); rankInfos.UnSerialize(ref reader); m_rankInfos.Add(rankInfos);	}	}	}
		/// <summary>
		/// The count is narrowed to UInt16 under unchecked; with 65537 entries the count is 1 and
		/// only the first entry is written after the rank type.
		/// </summary>
		public void Serialize(ref PacketWriter ar)	{	unchecked	{	ar.Write( m_rankType );		UInt16 nCountm_rankInfos = (UInt16)m_rankInfos.Count;	ar.Write( (UInt16)nCountm_rankInfos );	for (UInt16 i = 0 ; i < nCountm_rankInfos; ++i)	{	TypeDefine.W2RankingInfo f = m_rankInfos[(int)i];	f.Serialize(ref ar);	}	}	}
    }    
}    
