/*
 * Defines request packets for a gamble, a ticket gamble, opening the fever box and opening an
 * instance world, plus replies for the gamble and the fever box. Each class pairs a PacketReader
 * constructor with a Serialize method that handle the same fields in the same order, so the two
 * ends stay in step. The gamble reply adds a UInt16-counted list of W2SimpleItem after its fixed
 * fields, so readers must take the fixed fields first. The two gamble requests share one layout of
 * task id, gamble index and gamble count.
 */
using System;
using System.Collections.Generic;
using PelveVio;

namespace HS_C_Packet
{
    #region PKT_C2HS_GAMBLE_ITEM
    /// <summary>
    /// The body is task id, gamble index and gamble count, written and read in that order.
    /// </summary>
    public class PKT_C2HS_GAMBLE_ITEM
    {
        public uint m_taskId;
        public Int32 m_gambleIndex;
        /// <summary>
        /// The count is a signed Int32 and is passed through without any check in this class.
        /// </summary>
        public Int32 m_gambleCount;

        public PKT_C2HS_GAMBLE_ITEM()
        {
        }
        public PKT_C2HS_GAMBLE_ITEM(ref uint taskId, ref Int32 gambleIndex, ref Int32 gambleCount)
        {
            m_taskId = taskId;
            m_gambleIndex = gambleIndex;
            m_gambleCount = gambleCount;
        }

        public PKT_C2HS_GAMBLE_ITEM(ref PacketReader reader) : this()
        {
            reader.Read(out m_taskId);
            reader.Read(out m_gambleIndex);
            // Reads the three fields in the order Serialize writes them; swapping any two would
            // give wrong values on the other end.
            reader.Read(out m_gambleCount);
        }

        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(m_taskId);
            ar.Write(m_gambleIndex);
            ar.Write(m_gambleCount);
        }
    }
    #endregion

    #region PKT_HS2C_GAMBLE_ITEM
    public class PKT_HS2C_GAMBLE_ITEM
    {
        /// <summary>
        /// Byte-backed, counting from 0: NOT_MONEY is 3 and NOT_HAVE_STORAGE_SLOT is 4.
        /// </summary>
        public enum Result : byte
        {
            SUCCESS = 0,
            UNKNOWN_ERROR,
            DUPULICATE_PACKET,
            NOT_MONEY,
            NOT_HAVE_STORAGE_SLOT,
        };
        public byte m_result;
        public Int32 m_gambleType;
        public Int32 m_feverBoxCount;
        /// <summary>
        /// The item list follows the three fixed fields and starts empty, so a default reply writes
        /// a zero item count.
        /// </summary>
        public List<TypeDefine.W2SimpleItem> m_items = new List<TypeDefine.W2SimpleItem>();

        public PKT_HS2C_GAMBLE_ITEM()
        {
        }
        /// <summary>
        /// The list argument is stored by reference, so the packet and the caller share one list
        /// object.
        /// </summary>
        public PKT_HS2C_GAMBLE_ITEM(ref byte result, ref Int32 gambleType, ref Int32 feverBoxCount, ref List<TypeDefine.W2SimpleItem> items)
        {
            m_result = result;
            m_gambleType = gambleType;
            m_feverBoxCount = feverBoxCount;
            m_items = items;
        }

        public PKT_HS2C_GAMBLE_ITEM(ref PacketReader reader) : this()
        {
            reader.Read(out m_result);
            reader.Read(out m_gambleType);
            // The fixed fields are read first; the item count starts right after m_feverBoxCount.
            reader.Read(out m_feverBoxCount);


            m_items = new List<TypeDefine.W2SimpleItem>();
            UInt16 itemsSize = 0;
            // Example: after result, gamble type and fever box count, a count of 2 reads two
            // W2SimpleItem entries in turn; a count of 0 leaves the list empty.
            reader.Read(out itemsSize);
            for (UInt16 i = 0; i < itemsSize; i++)
            {
                TypeDefine.W2SimpleItem item = new TypeDefine.W2SimpleItem();
                item.UnSerialize(ref reader);

                m_items.Add(item);
            }
        }

        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(m_result);
            ar.Write(m_gambleType);
            ar.Write(m_feverBoxCount);

            // The UInt16 cast limits the list to 65535 entries for all of them to be written.
            UInt16 itemsSize = (UInt16)m_items.Count;
            ar.Write(itemsSize);
            for (UInt16 i = 0; i < itemsSize; i++)
            {
                TypeDefine.W2SimpleItem item = m_items[(int)i];
                item.Serialize(ref ar);
            }
        }
    }
    #endregion

    #region PKT_C2HS_GAMBLE_ITEM_TICKET
    /// <summary>
    /// Same field layout as PKT_C2HS_GAMBLE_ITEM, so both requests carry identical bodies.
    /// </summary>
    public class PKT_C2HS_GAMBLE_ITEM_TICKET
    {
        public uint m_taskId;
        public Int32 m_gambleIndex;
        public Int32 m_gambleCount;

        public PKT_C2HS_GAMBLE_ITEM_TICKET()
        {
        }
        public PKT_C2HS_GAMBLE_ITEM_TICKET(ref uint taskId, ref Int32 gambleIndex, ref Int32 gambleCount)
        {
            m_taskId = taskId;
            m_gambleIndex = gambleIndex;
            m_gambleCount = gambleCount;
        }

        public PKT_C2HS_GAMBLE_ITEM_TICKET(ref PacketReader reader) : this()
        {
            reader.Read(out m_taskId);
            reader.Read(out m_gambleIndex);
            reader.Read(out m_gambleCount);
        }

        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(m_taskId);
            ar.Write(m_gambleIndex);
            ar.Write(m_gambleCount);
        }
    }
    #endregion


    #region PKT_C2HS_PKT_C2HS_OPEN_GAMBLE_FEVER_BOX
    /// <summary>
    /// The body is only the task id.
    /// </summary>
    public class PKT_C2HS_OPEN_GAMBLE_FEVER_BOX
    {
        public uint m_taskId;

        public PKT_C2HS_OPEN_GAMBLE_FEVER_BOX()
        {
        }
        public PKT_C2HS_OPEN_GAMBLE_FEVER_BOX(ref uint taskId)
        {
            m_taskId = taskId;
        }

        public PKT_C2HS_OPEN_GAMBLE_FEVER_BOX(ref PacketReader reader)
            : this()
        {
            reader.Read(out m_taskId);
        }

        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(m_taskId);
        }
    }
    #endregion

    #region PKT_HS2C_PKT_HS2C_OPEN_GAMBLE_FEVER_BOX
    public class PKT_HS2C_OPEN_GAMBLE_FEVER_BOX
    {
        /// <summary>
        /// Byte-backed, counting from 0: NOT_FEVER is 3 and ERROR_TOP_FLOOR is 4.
        /// </summary>
        public enum Result : byte
        {
            SUCCESS = 0,
            UNKNOWN_ERROR,
            DUPULICATE_PACKET,
            NOT_FEVER,
            ERROR_TOP_FLOOR,
        };
        public byte m_result;
        public Int32 m_gambleFeverCount;
        /// <summary>
        /// The 64-bit item id is the last field, after the result byte and the Int32 fever count.
        /// </summary>
        public UInt64 m_itemId;

        public PKT_HS2C_OPEN_GAMBLE_FEVER_BOX()
        {
        }
        public PKT_HS2C_OPEN_GAMBLE_FEVER_BOX(ref byte result, ref Int32 gambleFeverCount, ref UInt64 itemId)
        {
            m_result = result;
            m_gambleFeverCount = gambleFeverCount;
            m_itemId = itemId;
        }

        public PKT_HS2C_OPEN_GAMBLE_FEVER_BOX(ref PacketReader reader)
            : this()
        {
            reader.Read(out m_result);
            reader.Read(out m_gambleFeverCount);
            reader.Read(out m_itemId);
        }

        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(m_result);
            ar.Write(m_gambleFeverCount);
            ar.Write(m_itemId);
        }
    }
    #endregion

    #region PKT_C2HS_OPEN_INSTANCE_WORLD
    public class PKT_C2HS_OPEN_INSTANCE_WORLD
    {
        public uint m_taskId;
        /// <summary>
        /// UInt32 and uint are the same type, so both fields are written as 32-bit unsigned values.
        /// </summary>
        public UInt32 m_instanceWorldType;

        public PKT_C2HS_OPEN_INSTANCE_WORLD()
        {
        }
        public PKT_C2HS_OPEN_INSTANCE_WORLD(ref uint taskId, ref UInt32 instanceWorldType)
        {
            m_taskId = taskId;
            m_instanceWorldType = instanceWorldType;
        }

        public PKT_C2HS_OPEN_INSTANCE_WORLD(ref PacketReader reader)
            : this()
        {
            reader.Read(out m_taskId);
            reader.Read(out m_instanceWorldType);
        }

        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(m_taskId);
            ar.Write(m_instanceWorldType);
        }
    }
    #endregion
}
