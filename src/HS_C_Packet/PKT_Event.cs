/*
 * Defines the request and reply packets for event lists, event items, event rewards, coupon use,
 * and two task-id-only reward requests with their replies. Each class keeps its data in public
 * fields. Every class except the end marker pairs a PacketReader constructor with a Serialize
 * method that handle the same fields in the same order, so a packet written by one side is rebuilt
 * field for field by the other. List replies write a UInt16 element count first, then each
 * element's own Serialize output, and read them back the same way. Reply classes that have a
 * Result enum keep the result as a plain byte in m_result.
 */
using System;
using System.Collections.Generic;
using PelveVio;

namespace HS_C_Packet
{
    #region PKT_C2HS_GET_EVENT_LIST
    public class PKT_C2HS_GET_EVENT_LIST
    {
        /// <summary>
        /// The task id is the whole body written by Serialize, so the reader constructor reads
        /// exactly this one uint.
        /// </summary>
        public uint m_taskId;

        public PKT_C2HS_GET_EVENT_LIST()
        {
        }

        /// <summary>
        /// The ref parameter is only read here; its value is copied into the field and the caller's
        /// variable is left unchanged.
        /// </summary>
        public PKT_C2HS_GET_EVENT_LIST(ref uint taskId)
        {
            m_taskId = taskId;
        }

        /// <summary>
        /// This must read the same fields, in the same order, that Serialize writes; any change to
        /// one side must be made to the other.
        /// </summary>
        public PKT_C2HS_GET_EVENT_LIST(ref PacketReader reader) : this()
        {
            reader.Read(out m_taskId);
        }

        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(m_taskId);
        }
    }
    #endregion

    #region PKT_HS2C_GET_EVENT_LIST
    public class PKT_HS2C_GET_EVENT_LIST
    {
        /// <summary>
        /// Starts empty, so Serialize on a default-built packet writes a count of zero and no
        /// elements.
        /// </summary>
        public List<TypeDefine.EventInfo> m_eventInfo = new List<TypeDefine.EventInfo>();

        public PKT_HS2C_GET_EVENT_LIST()
        {
        }

        /// <summary>
        /// Stores the caller's list object itself rather than a copy, so later changes the caller
        /// makes to that list show up in what Serialize writes.
        /// </summary>
        public PKT_HS2C_GET_EVENT_LIST(ref List<TypeDefine.EventInfo> eventInfo)
        {
            m_eventInfo = eventInfo;
        }

        public PKT_HS2C_GET_EVENT_LIST( ref PacketReader reader ) : this()
        {
            // A fresh list is assigned before reading, so the elements read below are appended to
            // an empty list.
            m_eventInfo = new List<TypeDefine.EventInfo>();

            UInt16 eventInfoSize = 0;
            // The UInt16 count comes before the elements. A count of zero leaves the list empty
            // and skips the loop. A count of 3 builds three EventInfo objects, each reading its
            // own fields from the reader in turn.
            reader.Read(out eventInfoSize);
            for (UInt16 i = 0; i < eventInfoSize; i++)
            {
                TypeDefine.EventInfo eventInfo = new TypeDefine.EventInfo();
                // Each element takes its own bytes from the shared reader, so elements must be
                // read in sequence; the next element starts where this one stopped.
                eventInfo.UnSerialize(ref reader);

                m_eventInfo.Add(eventInfo);
            }
	    }

        public void Serialize( ref PacketWriter ar )
        {
            // The count is cast to UInt16 to match the reader, so the list must hold at most 65535
            // entries for all of them to be written.
            UInt16 eventInfoSize = (UInt16)m_eventInfo.Count;
            ar.Write(eventInfoSize);

            // The loop bound is the count just written, not m_eventInfo.Count, so the number of
            // elements sent always matches the count in front of them.
            for (UInt16 i = 0; i < eventInfoSize; i++)
            {
                TypeDefine.EventInfo eventInfo = m_eventInfo[(int)i];
                eventInfo.Serialize(ref ar);
            }
        }
    }
    #endregion

    #region PKT_HS2C_GET_EVENT_ITEMS
    public class PKT_HS2C_GET_EVENT_ITEMS
    {
        /// <summary>
        /// Same count-then-elements layout as the event list reply, but with W2EventItem elements;
        /// it starts empty so a default packet writes a zero count.
        /// </summary>
        public List<TypeDefine.W2EventItem> m_eventItemList = new List<TypeDefine.W2EventItem>();

        public PKT_HS2C_GET_EVENT_ITEMS()
        {
        }

        /// <summary>
        /// Keeps a reference to the caller's list, not a copy.
        /// </summary>
        public PKT_HS2C_GET_EVENT_ITEMS( ref List<TypeDefine.W2EventItem> eventItemList )
        {
            m_eventItemList = eventItemList;
        }

        public PKT_HS2C_GET_EVENT_ITEMS( ref PacketReader reader ) : this()
        {
            m_eventItemList = new List<TypeDefine.W2EventItem>();

            UInt16 eventItemListSize = 0;
            // Example: a count of 2 reads two W2EventItem entries back to back, each through its
            // own UnSerialize.
            reader.Read(out eventItemListSize);
            for (UInt16 i = 0; i < eventItemListSize; i++)
            {
                TypeDefine.W2EventItem eventItem = new TypeDefine.W2EventItem();
                eventItem.UnSerialize(ref reader);

                m_eventItemList.Add(eventItem);
            }
	    }

        public void Serialize( ref PacketWriter ar )
        {
            // This count is capped at 65535 by the UInt16 cast and must match the count the reader
            // expects.
            UInt16 eventItemListSize = (UInt16)m_eventItemList.Count;
            ar.Write(eventItemListSize);

            for (UInt16 i = 0; i < eventItemListSize; i++)
            {
                TypeDefine.W2EventItem eventItem = m_eventItemList[(int)i];
                eventItem.Serialize(ref ar);
            }
        }
    }
    #endregion

    #region PKT_HS2C_GET_EVENT_RECOMPENSE
    public class PKT_HS2C_GET_EVENT_RECOMPENSE
    {
        /// <summary>
        /// Reward entries use the same UInt16 count plus per-element layout as the other list
        /// replies in this file.
        /// </summary>
        public List<TypeDefine.W2EventRecompenseInfo> m_eventRecompenseList = new List<TypeDefine.W2EventRecompenseInfo>();

        public PKT_HS2C_GET_EVENT_RECOMPENSE()
        {
        }

        public PKT_HS2C_GET_EVENT_RECOMPENSE( ref List<TypeDefine.W2EventRecompenseInfo> eventRecompenseList)
        {
            m_eventRecompenseList = eventRecompenseList;
        }

        
        public PKT_HS2C_GET_EVENT_RECOMPENSE( ref PacketReader reader ) : this()
        {
            // The list is replaced with a new empty one before the count and entries are read.
            m_eventRecompenseList = new List<TypeDefine.W2EventRecompenseInfo>();

            UInt16 eventRecompenseListSize = 0;
            reader.Read(out eventRecompenseListSize);
            for (UInt16 i = 0; i < eventRecompenseListSize; i++)
            {
                TypeDefine.W2EventRecompenseInfo eventRecompenseInfo = new TypeDefine.W2EventRecompenseInfo();
                eventRecompenseInfo.UnSerialize(ref reader);

                m_eventRecompenseList.Add(eventRecompenseInfo);
            }
	    }

        public void Serialize( ref PacketWriter ar )
        {
            UInt16 eventRecompenseListSize = (UInt16)m_eventRecompenseList.Count;
            // The count goes first; on read, the reader constructor uses it as the loop bound.
            ar.Write(eventRecompenseListSize);

            for (UInt16 i = 0; i < eventRecompenseListSize; i++)
            {
                TypeDefine.W2EventRecompenseInfo eventRecompenseInfo = m_eventRecompenseList[(int)i];
                eventRecompenseInfo.Serialize(ref ar);
            }
        }
    }
    #endregion

    #region PKT_HS2C_PKT_HS2C_GET_EVENT_END
    /// <summary>
    /// Serialize writes no body, so the packet is told apart only by its Id, and the class has no
    /// PacketReader constructor.
    /// </summary>
    public class PKT_HS2C_GET_EVENT_END
    {
        /// <summary>
        /// The protocol number from HS_C_Protocol, narrowed to ushort.
        /// </summary>
        public const ushort Id = (ushort)HS_C_Protocol.HS2C_GET_EVENT_END;
        public PKT_HS2C_GET_EVENT_END()
        {
        }

        public void Serialize( ref PacketWriter ar )
        {
        }
    }
    #endregion

    #region PKT_C2HS_GET_REWARD_EVENT_ITEM
    /// <summary>
    /// The request body is task id, event id and day index, in that order.
    /// </summary>
    public class PKT_C2HS_GET_REWARD_EVENT_ITEM
    {
        public uint m_tranTaskId;
        public UInt64 m_eventId;
        /// <summary>
        /// The day index is a signed 32-bit value written after the 64-bit event id, so both sides
        /// must use Int32 here.
        /// </summary>
        public Int32 m_dayIndex;

        public PKT_C2HS_GET_REWARD_EVENT_ITEM()
        {
        }

        public PKT_C2HS_GET_REWARD_EVENT_ITEM(ref uint tranTaskId, ref UInt64 eventId, ref int dayIndex)
        {
            m_tranTaskId = tranTaskId;
            m_eventId = eventId;
            m_dayIndex = dayIndex;
        }

        /// <summary>
        /// Reads task id, event id, then day index, which is the order Serialize writes them.
        /// </summary>
        public PKT_C2HS_GET_REWARD_EVENT_ITEM(ref PacketReader reader)
            : this()
        {
            reader.Read(out m_tranTaskId);
            reader.Read(out m_eventId);
            reader.Read(out m_dayIndex);
        }

        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(m_tranTaskId);
            ar.Write(m_eventId);
            ar.Write(m_dayIndex);
        }
    }
    #endregion

    #region PKT_HS2C_GET_REWARD_EVENT_ITEM
    public class PKT_HS2C_GET_REWARD_EVENT_ITEM
    {
        public const ushort Id = (ushort)HS_C_Protocol.HS2C_GET_REWARD_EVENT_ITEM;
        /// <summary>
        /// Byte-backed, with members counting up from 0: SUCCESS 0, UNKNOWN_ERROR 1,
        /// DUPULICATE_PACKET 2, DAY_INDEX_ERROR 3, DUPULICATE_RECV_ERROR 4, END_EVENT 5,
        /// OVER_MAX_MAIL 6.
        /// </summary>
        public enum Result : byte
        {
            SUCCESS = 0,
            UNKNOWN_ERROR,
            DUPULICATE_PACKET,
            DAY_INDEX_ERROR,
            DUPULICATE_RECV_ERROR,
            END_EVENT,
			OVER_MAX_MAIL,
        };
        /// <summary>
        /// Held as a byte rather than Result, so compare it against values such as
        /// (byte)Result.SUCCESS. Any byte value, even one past the last member, is kept as read.
        /// </summary>
        public byte m_result;
        /// <summary>
        /// The reply has the same event id and day index fields as the request, written after the
        /// result byte.
        /// </summary>
        public UInt64 m_eventId;
        public Int32 m_dayIndex;

        public PKT_HS2C_GET_REWARD_EVENT_ITEM()
        {
        }

        public PKT_HS2C_GET_REWARD_EVENT_ITEM( ref byte result, ref UInt64 eventId, ref Int32 dayIndex )
        {
            m_result = result;
            m_eventId = eventId;
            m_dayIndex = dayIndex;
        }

        public PKT_HS2C_GET_REWARD_EVENT_ITEM( ref PacketReader reader ) : this()
        {
		    // The result byte comes first, then the 64-bit event id and the 32-bit day index,
		    // matching Serialize.
		    reader.Read( out m_result );
            reader.Read(out m_eventId);
		    reader.Read( out m_dayIndex );
	    }

        public void Serialize( ref PacketWriter ar ) 
        {
            ar.Write( m_result );
            ar.Write( m_eventId );
            ar.Write( m_dayIndex );
        }
    }
    #endregion

    #region PKT_C2HS_USE_CUPON
    public class PKT_C2HS_USE_CUPON
    {
        public uint m_tranTaskId;
        /// <summary>
        /// The coupon text goes through the writer's and reader's string overloads, which decide
        /// how it is laid out on the wire.
        /// </summary>
        public string m_cuponString;

        public PKT_C2HS_USE_CUPON()
        {
        }

        public PKT_C2HS_USE_CUPON(ref uint tranTaskId, ref string cuponString)
        {
            m_tranTaskId = tranTaskId;
            m_cuponString = cuponString;
        }

        public PKT_C2HS_USE_CUPON(ref PacketReader reader)
            : this()
        {
            // The task id is read before the string, the same order Serialize writes them.
            reader.Read(out m_tranTaskId);
            reader.Read(out m_cuponString);
        }

        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(m_tranTaskId);
            ar.Write(m_cuponString);
        }
    }
    #endregion

    #region PKT_HS2C_USE_CUPON
    public class PKT_HS2C_USE_CUPON
    {
        public const ushort Id = (ushort)HS_C_Protocol.HS2C_USE_CUPON;
        /// <summary>
        /// Byte-backed and counting from 0, so USED_CUPON is 3 and PLYAER_USED_SAME_CUPON is 4.
        /// </summary>
        public enum Result : byte
        {
            SUCCESS = 0,
            UNKNOWN_ERROR,
            DUPULICATE_PACKET,
            USED_CUPON,
            PLYAER_USED_SAME_CUPON,
        };
        /// <summary>
        /// This single byte is the whole reply body.
        /// </summary>
        public byte m_result;

        public PKT_HS2C_USE_CUPON(
            )
        {
        }

        public PKT_HS2C_USE_CUPON(ref byte result)
        {
            m_result = result;

        }


        public PKT_HS2C_USE_CUPON(ref PacketReader reader)
            : this()
        {
            reader.Read(out m_result);

        }

        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(m_result);

        }
    }
    #endregion

    #region PKT_C2HS_REWARD_ATTEND_EVENT
    public class PKT_C2HS_REWARD_ATTEND_EVENT
    {
        /// <summary>
        /// The task id is the only field, so the body is this one uint.
        /// </summary>
        public uint m_tranTaskId;

        public PKT_C2HS_REWARD_ATTEND_EVENT()
        {
        }

        public PKT_C2HS_REWARD_ATTEND_EVENT(ref uint tranTaskId)
        {
            m_tranTaskId = tranTaskId;
        }

        public PKT_C2HS_REWARD_ATTEND_EVENT(ref PacketReader reader): this()
        {
            reader.Read(out m_tranTaskId);
        }

        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(m_tranTaskId);
        }
    }
    #endregion

    #region PKT_HS2C_REWARD_ATTEND_EVENT
    public class PKT_HS2C_REWARD_ATTEND_EVENT
    {
        /// <summary>
        /// The protocol number for this reply, narrowed to ushort.
        /// </summary>
        public const ushort Id = (ushort)HS_C_Protocol.HS2C_REWARD_ATTEND_EVENT;
        /// <summary>
        /// Three members: SUCCESS 0, UNKNOWN_ERROR 1, DUPULICATE_PACKET 2.
        /// </summary>
        public enum Result : byte
        {
            SUCCESS = 0,
            UNKNOWN_ERROR,
            DUPULICATE_PACKET,
        };
        public byte m_result;
        /// <summary>
        /// Written after the result byte, and read back in that position.
        /// </summary>
        public Int32 m_rewardIndex;

        public PKT_HS2C_REWARD_ATTEND_EVENT()
        {
        }

        public PKT_HS2C_REWARD_ATTEND_EVENT(ref byte result, ref Int32 rewardIndex)
        {
            m_result = result;
            m_rewardIndex = rewardIndex;
        }

        public PKT_HS2C_REWARD_ATTEND_EVENT(ref PacketReader reader)
            : this()
        {
            // Reads the result byte first, then the Int32 reward index, matching Serialize.
            reader.Read(out m_result);
            reader.Read(out m_rewardIndex);
        }

        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(m_result);
            ar.Write(m_rewardIndex);
        }
    }
    #endregion



    #region PKT_C2HS_REWARD_FACEBOOK_EVENT
    public class PKT_C2HS_REWARD_FACEBOOK_EVENT
    {
        /// <summary>
        /// The body is just the task id, the same shape as the attend request above.
        /// </summary>
        public uint m_tranTaskId;

        public PKT_C2HS_REWARD_FACEBOOK_EVENT()
        {
        }

        public PKT_C2HS_REWARD_FACEBOOK_EVENT(ref uint tranTaskId)
        {
            m_tranTaskId = tranTaskId;
        }

        public PKT_C2HS_REWARD_FACEBOOK_EVENT(ref PacketReader reader)
            : this()
        {
            reader.Read(out m_tranTaskId);
        }

        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(m_tranTaskId);
        }
    }
    #endregion

    #region PKT_HS2C_REWARD_FACEBOOK_EVENT
    public class PKT_HS2C_REWARD_FACEBOOK_EVENT
    {
        public const ushort Id = (ushort)HS_C_Protocol.HS2C_REWARD_FACEBOOK_EVENT;
        /// <summary>
        /// Same three values as the attend reply: 0 for success, 1 for an unknown error, 2 for a
        /// duplicate packet.
        /// </summary>
        public enum Result : byte
        {
            SUCCESS = 0,
            UNKNOWN_ERROR,
            DUPULICATE_PACKET,
        };
        /// <summary>
        /// The result byte is the only field written or read.
        /// </summary>
        public byte m_result;

        public PKT_HS2C_REWARD_FACEBOOK_EVENT()
        {
        }

        public PKT_HS2C_REWARD_FACEBOOK_EVENT(ref byte result)
        {
            m_result = result;
        }

        public PKT_HS2C_REWARD_FACEBOOK_EVENT(ref PacketReader reader)
            : this()
        {
            reader.Read(out m_result);
        }

        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(m_result);
        }
    }
    #endregion
}
