/*
 * Defines pairs of C2HS and HS2C message classes for guild and guild-dungeon actions, each turning
 * a fixed sequence of fields into PacketWriter calls and back from PacketReader calls. Most
 * classes follow one pattern: a parameterless constructor, a constructor that copies fields from
 * ref arguments, a constructor that reads the fields from a PacketReader, and Serialize, which
 * writes them in the same order. The byte layout exists only in the order and static types of
 * these Read and Write calls, so each reader constructor must stay in step with its Serialize and
 * with whatever decodes the other side. Every C2HS class begins with a uint m_taskId, and most
 * HS2C classes carry a byte m_result whose meanings are listed in a nested byte-backed Result
 * enum. Nested data is delegated to W2GuildInfo and W2GuildHolyItem through their own Serialize
 * and UnSerialize methods.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PelveVio;

using TypeDefine;

namespace HS_C_Packet
{
    /// <summary>
    /// Carries a single result byte whose meaning comes from the nested Result enum. Members are
    /// numbered by position from SUCCESS = 0, so USER_COUNT_OVER is 5 and ERROR_USER_NAME is 6.
    /// </summary>
    public class PKT_HS2C_GUILD_JOIN_APPROVAL
    {
        /// <summary>
        /// Backed by byte so every member fits m_result. Each member after SUCCESS takes the next
        /// integer, so inserting a member in the middle renumbers every later one and changes what
        /// an already-agreed byte means.
        /// </summary>
        public enum Result : byte
        {
             SUCCESS = 0,
             UNKNOWN_ERROR,
             NOT_OWNER,
             JOIN_ANOTHER_GUILD,
             DUPLICATE_JOIN_GUILD,
             USER_COUNT_OVER,
             ERROR_USER_NAME,
        };
        /// <summary>
        /// Stored as a raw byte rather than as Result, so callers cast it. For example, a byte of 2
        /// gives (Result)m_result == Result.NOT_OWNER. A byte with no matching member still casts
        /// without throwing.
        /// </summary>
        public byte m_result;
        
        /// <summary>
        /// Leaves m_result at its default of 0, which equals Result.SUCCESS.
        /// </summary>
        public PKT_HS2C_GUILD_JOIN_APPROVAL()
        {
        }

        /// <summary>
        /// The parameter is only read, but because it is passed by ref, C# requires the caller to
        /// supply an assignable variable rather than a literal or an expression.
        /// </summary>
        public PKT_HS2C_GUILD_JOIN_APPROVAL(ref byte result)
        {
            this.m_result = result;
        }
        /// <summary>
        /// Reads the fields in exactly the order Serialize writes them. The chain to this() runs
        /// the parameterless constructor before any field is read.
        /// </summary>
        public PKT_HS2C_GUILD_JOIN_APPROVAL(ref PacketReader reader) : this()
        {
            reader.Read(out this.m_result);
        }

        /// <summary>
        /// The Write overload is chosen by the field's static type, so changing a field's type
        /// changes the encoding on both the writing and the reading path.
        /// </summary>
        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(this.m_result);
        }
    }

    /// <summary>
    /// Request holding only the task id. The reader constructor and Serialize each handle that
    /// single uint.
    /// </summary>
    public class PKT_C2HS_GUILD_OUT_USER_SELF
    {
        
        /// <summary>
        /// Written before any other field, as it is in every C2HS class here.
        /// </summary>
        public uint m_taskId;
        
        public PKT_C2HS_GUILD_OUT_USER_SELF()
        {
        }

        public PKT_C2HS_GUILD_OUT_USER_SELF(ref uint taskId)
        {
            this.m_taskId = taskId;
        }
        public PKT_C2HS_GUILD_OUT_USER_SELF(ref PacketReader reader) : this()
        {
            reader.Read(out this.m_taskId);
        }

        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(this.m_taskId);
        }
    }

    public class PKT_HS2C_GUILD_OUT_USER_SELF
    {
        public enum Result : byte
        {
             SUCCESS = 0,
             UNKNOWN_ERROR,
             NOT_BELONG_TO_GUILD,
             NOT_SAME_GUILD,
        };
        public byte m_result;
        
        public PKT_HS2C_GUILD_OUT_USER_SELF()
        {
        }

        public PKT_HS2C_GUILD_OUT_USER_SELF(ref byte result)
        {
            this.m_result = result;
        }
        public PKT_HS2C_GUILD_OUT_USER_SELF(ref PacketReader reader) : this()
        {
            reader.Read(out this.m_result);
        }

        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(this.m_result);
        }
    }

    /// <summary>
    /// Request naming a hero by UInt64 id. The order is taskId then heroId in both the reader
    /// constructor and Serialize. Changing it in only one of them would make the reader assign
    /// bytes to the wrong fields.
    /// </summary>
    public class PKT_C2HS_GUILD_OUT_USER_KICK
    {
        
        public uint m_taskId;
        
        public UInt64 m_heroId;
        
        public PKT_C2HS_GUILD_OUT_USER_KICK()
        {
        }

        public PKT_C2HS_GUILD_OUT_USER_KICK(ref uint taskId, ref UInt64 heroId)
        {
            this.m_taskId = taskId;
            this.m_heroId = heroId;
        }
        public PKT_C2HS_GUILD_OUT_USER_KICK(ref PacketReader reader) : this()
        {
            reader.Read(out this.m_taskId);
            reader.Read(out this.m_heroId);
        }

        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(this.m_taskId);
            ar.Write(this.m_heroId);
        }
    }

    /// <summary>
    /// Result values here are SUCCESS 0, UNKNOWN_ERROR 1, NOT_OWNER 2, IMPASSIBLE_KICK_ONWER 3 and
    /// NOT_SAME_GUILD 4. Same-named members differ between classes: NOT_OWNER is 2 here but 3 in
    /// the delete-guild reply. Always compare a byte against the enum of the class that carried it.
    /// </summary>
    public class PKT_HS2C_GUILD_OUT_USER_KICK
    {
        public enum Result : byte
        {
             SUCCESS = 0,
             UNKNOWN_ERROR,
             NOT_OWNER,
             IMPASSIBLE_KICK_ONWER,
             NOT_SAME_GUILD,
        };
        public byte m_result;
        
        public PKT_HS2C_GUILD_OUT_USER_KICK()
        {
        }

        public PKT_HS2C_GUILD_OUT_USER_KICK(ref byte result)
        {
            this.m_result = result;
        }
        public PKT_HS2C_GUILD_OUT_USER_KICK(ref PacketReader reader) : this()
        {
            reader.Read(out this.m_result);
        }

        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(this.m_result);
        }
    }

    /// <summary>
    /// Request with only the task id, laid out the same way as the other single-field C2HS
    /// messages.
    /// </summary>
    public class PKT_C2HS_GUILD_DELETE_GUILD
    {
        
        public uint m_taskId;
        
        public PKT_C2HS_GUILD_DELETE_GUILD()
        {
        }

        public PKT_C2HS_GUILD_DELETE_GUILD(ref uint taskId)
        {
            this.m_taskId = taskId;
        }
        public PKT_C2HS_GUILD_DELETE_GUILD(ref PacketReader reader) : this()
        {
            reader.Read(out this.m_taskId);
        }

        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(this.m_taskId);
        }
    }

    /// <summary>
    /// Result values are SUCCESS 0, UNKNOWN_ERROR 1, ERROR_USER_COUNT 2 and NOT_OWNER 3.
    /// </summary>
    public class PKT_HS2C_GUILD_DELETE_GUILD
    {
        public enum Result : byte
        {
             SUCCESS = 0,
             UNKNOWN_ERROR,
             ERROR_USER_COUNT,
             NOT_OWNER,
        };
        public byte m_result;
        
        public PKT_HS2C_GUILD_DELETE_GUILD()
        {
        }

        public PKT_HS2C_GUILD_DELETE_GUILD(ref byte result)
        {
            this.m_result = result;
        }
        public PKT_HS2C_GUILD_DELETE_GUILD(ref PacketReader reader) : this()
        {
            reader.Read(out this.m_result);
        }

        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(this.m_result);
        }
    }

    /// <summary>
    /// Request carrying only the task id; it has no filter or paging fields.
    /// </summary>
    public class PKT_C2HS_GUILD_RECOMMAND_LIST
    {
        
        public uint m_taskId;
        
        public PKT_C2HS_GUILD_RECOMMAND_LIST()
        {
        }

        public PKT_C2HS_GUILD_RECOMMAND_LIST(ref uint taskId)
        {
            this.m_taskId = taskId;
        }
        public PKT_C2HS_GUILD_RECOMMAND_LIST(ref PacketReader reader) : this()
        {
            reader.Read(out this.m_taskId);
        }

        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(this.m_taskId);
        }
    }

    /// <summary>
    /// Sends a variable-length list of W2GuildInfo entries, framed by a UInt16 count that is
    /// written before the entries.
    /// </summary>
    public class PKT_HS2C_GUILD_LIST
    {
        /// <summary>
        /// Initialized so that an instance built with the parameterless constructor still has an
        /// empty list for Serialize to walk.
        /// </summary>
        public List<W2GuildInfo> m_guildInfo = new List<W2GuildInfo>();
        
        public PKT_HS2C_GUILD_LIST()
        {
        }

        /// <summary>
        /// Stores the caller's List object itself, because List is a reference type. Any change the
        /// caller later makes to that list appears when this packet is serialized.
        /// </summary>
        public PKT_HS2C_GUILD_LIST(ref List<W2GuildInfo> guildInfo)
        {
            this.m_guildInfo = guildInfo;
        }
        /// <summary>
        /// Reads a UInt16 count, then unserializes that many W2GuildInfo entries in order. For
        /// example, a count of 3 consumes three entries, and a count of 0 yields an empty list and
        /// reads nothing further.
        /// </summary>
        public PKT_HS2C_GUILD_LIST(ref PacketReader reader) : this()
        {
            m_guildInfo = new List<W2GuildInfo>();
            UInt16 guildInfoCount = 0;
            reader.Read(out guildInfoCount);
            for (UInt16 i = 0;i < guildInfoCount;i++)
            {
                // A new instance for each entry, so every list element is a separate object filled
                // by its own UnSerialize call.
                W2GuildInfo guildInfo = new W2GuildInfo();
                guildInfo.UnSerialize(ref reader);
                m_guildInfo.Add(guildInfo);
            }
        }

        /// <summary>
        /// Writes the count and then each entry in list order, which is exactly the layout the
        /// reader constructor consumes.
        /// </summary>
        public void Serialize(ref PacketWriter ar)
        {
            // Cast to UInt16 so the count is written with the same width the reader constructor
            // reads it as.
            UInt16 guildInfoCount = (UInt16)m_guildInfo.Count;
            ar.Write(guildInfoCount);
            for (UInt16 i = 0; i < guildInfoCount;i++)
            {
                W2GuildInfo guildInfo = m_guildInfo[i];
                guildInfo.Serialize(ref ar);
            }
        }
    }

    /// <summary>
    /// Has no fields and no reader constructor. Serialize writes nothing, so the message body is
    /// empty.
    /// </summary>
    public class PKT_HS2C_GUILD_RECOMMAND_LIST_END
    {
        
        public PKT_HS2C_GUILD_RECOMMAND_LIST_END()
        {
        }

        public void Serialize(ref PacketWriter ar)
        {
        }
    }

    /// <summary>
    /// Request pairing the task id with a guild name string, encoded through PacketWriter's string
    /// overload and decoded through the matching Read overload.
    /// </summary>
    public class PKT_C2HS_GUILD_FIND_GUILD_BY_GUILDNAME
    {
        
        public uint m_taskId;
        
        public string m_guildName;
        
        public PKT_C2HS_GUILD_FIND_GUILD_BY_GUILDNAME()
        {
        }

        public PKT_C2HS_GUILD_FIND_GUILD_BY_GUILDNAME(ref uint taskId, ref string guildName)
        {
            this.m_taskId = taskId;
            this.m_guildName = guildName;
        }
        public PKT_C2HS_GUILD_FIND_GUILD_BY_GUILDNAME(ref PacketReader reader) : this()
        {
            reader.Read(out this.m_taskId);
            reader.Read(out this.m_guildName);
        }

        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(this.m_taskId);
            ar.Write(this.m_guildName);
        }
    }

    /// <summary>
    /// Reports only an outcome byte: SUCCESS 0, UNKNOWN_ERROR 1 or NOT_FOUND 2. No guild data
    /// travels in this message itself.
    /// </summary>
    public class PKT_HS2C_GUILD_FIND_GUILD_BY_GUILDNAME
    {
        public enum Result : byte
        {
             SUCCESS = 0,
             UNKNOWN_ERROR,
             NOT_FOUND,
        };
        public byte m_result;
        
        public PKT_HS2C_GUILD_FIND_GUILD_BY_GUILDNAME()
        {
        }

        public PKT_HS2C_GUILD_FIND_GUILD_BY_GUILDNAME(ref byte result)
        {
            this.m_result = result;
        }
        public PKT_HS2C_GUILD_FIND_GUILD_BY_GUILDNAME(ref PacketReader reader) : this()
        {
            reader.Read(out this.m_result);
        }

        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(this.m_result);
        }
    }

    /// <summary>
    /// Request with the same layout as the guild-name search, a uint task id followed by a string,
    /// but with the string holding an owner name.
    /// </summary>
    public class PKT_C2HS_GUILD_FIND_GUILD_BY_OWNERNAME
    {
        
        public uint m_taskId;
        
        public string m_ownerName;
        
        public PKT_C2HS_GUILD_FIND_GUILD_BY_OWNERNAME()
        {
        }

        public PKT_C2HS_GUILD_FIND_GUILD_BY_OWNERNAME(ref uint taskId, ref string ownerName)
        {
            this.m_taskId = taskId;
            this.m_ownerName = ownerName;
        }
        public PKT_C2HS_GUILD_FIND_GUILD_BY_OWNERNAME(ref PacketReader reader) : this()
        {
            reader.Read(out this.m_taskId);
            reader.Read(out this.m_ownerName);
        }

        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(this.m_taskId);
            ar.Write(this.m_ownerName);
        }
    }

    /// <summary>
    /// Outcome byte only, numbered the same as the guild-name search reply: SUCCESS 0,
    /// UNKNOWN_ERROR 1, NOT_FOUND 2.
    /// </summary>
    public class PKT_HS2C_GUILD_FIND_GUILD_BY_OWNERNAME
    {
        public enum Result : byte
        {
             SUCCESS = 0,
             UNKNOWN_ERROR,
             NOT_FOUND,
        };
        public byte m_result;
        
        public PKT_HS2C_GUILD_FIND_GUILD_BY_OWNERNAME()
        {
        }

        public PKT_HS2C_GUILD_FIND_GUILD_BY_OWNERNAME(ref byte result)
        {
            this.m_result = result;
        }
        public PKT_HS2C_GUILD_FIND_GUILD_BY_OWNERNAME(ref PacketReader reader) : this()
        {
            reader.Read(out this.m_result);
        }

        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(this.m_result);
        }
    }

    /// <summary>
    /// Request sending replacement description text after the task id, as a string.
    /// </summary>
    public class PKT_C2HS_GUILD_UPDATE_DESCRIPTION
    {
        
        public uint m_taskId;
        
        public string m_description;
        
        public PKT_C2HS_GUILD_UPDATE_DESCRIPTION()
        {
        }

        public PKT_C2HS_GUILD_UPDATE_DESCRIPTION(ref uint taskId, ref string description)
        {
            this.m_taskId = taskId;
            this.m_description = description;
        }
        public PKT_C2HS_GUILD_UPDATE_DESCRIPTION(ref PacketReader reader) : this()
        {
            reader.Read(out this.m_taskId);
            reader.Read(out this.m_description);
        }

        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(this.m_taskId);
            ar.Write(this.m_description);
        }
    }

    /// <summary>
    /// Outcome byte for the description update, with NOT_FOUND at 2.
    /// </summary>
    public class PKT_HS2C_GUILD_UPDATE_DESCRIPTION
    {
        public enum Result : byte
        {
             SUCCESS = 0,
             UNKNOWN_ERROR,
             NOT_FOUND,
        };
        public byte m_result;
        
        public PKT_HS2C_GUILD_UPDATE_DESCRIPTION()
        {
        }

        public PKT_HS2C_GUILD_UPDATE_DESCRIPTION(ref byte result)
        {
            this.m_result = result;
        }
        public PKT_HS2C_GUILD_UPDATE_DESCRIPTION(ref PacketReader reader) : this()
        {
            reader.Read(out this.m_result);
        }

        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(this.m_result);
        }
    }

    /// <summary>
    /// Request sending notice text after the task id, laid out exactly like the description update.
    /// </summary>
    public class PKT_C2HS_GUILD_UPDATE_NOTICE
    {
        
        public uint m_taskId;
        
        public string m_notice;
        
        public PKT_C2HS_GUILD_UPDATE_NOTICE()
        {
        }

        public PKT_C2HS_GUILD_UPDATE_NOTICE(ref uint taskId, ref string notice)
        {
            this.m_taskId = taskId;
            this.m_notice = notice;
        }
        public PKT_C2HS_GUILD_UPDATE_NOTICE(ref PacketReader reader) : this()
        {
            reader.Read(out this.m_taskId);
            reader.Read(out this.m_notice);
        }

        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(this.m_taskId);
            ar.Write(this.m_notice);
        }
    }

    /// <summary>
    /// Outcome byte for the notice update, with NOT_FOUND at 2.
    /// </summary>
    public class PKT_HS2C_GUILD_UPDATE_NOTICE
    {
        public enum Result : byte
        {
             SUCCESS = 0,
             UNKNOWN_ERROR,
             NOT_FOUND,
        };
        public byte m_result;
        
        public PKT_HS2C_GUILD_UPDATE_NOTICE()
        {
        }

        public PKT_HS2C_GUILD_UPDATE_NOTICE(ref byte result)
        {
            this.m_result = result;
        }
        public PKT_HS2C_GUILD_UPDATE_NOTICE(ref PacketReader reader) : this()
        {
            reader.Read(out this.m_result);
        }

        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(this.m_result);
        }
    }

    /// <summary>
    /// Request sending a signed Int32 action point amount after the task id.
    /// </summary>
    public class PKT_C2HS_GUILD_DONATION_POINT
    {
        
        public uint m_taskId;
        
        public Int32 m_actionPoint;
        
        public PKT_C2HS_GUILD_DONATION_POINT()
        {
        }

        public PKT_C2HS_GUILD_DONATION_POINT(ref uint taskId, ref Int32 actionPoint)
        {
            this.m_taskId = taskId;
            this.m_actionPoint = actionPoint;
        }
        public PKT_C2HS_GUILD_DONATION_POINT(ref PacketReader reader) : this()
        {
            reader.Read(out this.m_taskId);
            reader.Read(out this.m_actionPoint);
        }

        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(this.m_taskId);
            ar.Write(this.m_actionPoint);
        }
    }

    /// <summary>
    /// Reply carrying the result byte plus three amounts, read and written in the fixed order
    /// donationPoint, currPoint, guildCurrentPoint.
    /// </summary>
    public class PKT_HS2C_GUILD_DONATION_POINT
    {
        /// <summary>
        /// SUCCESS 0, UNKNOWN_ERROR 1, NOT_MEMBER 2, NOT_ENUGHT_POINT 3.
        /// </summary>
        public enum Result : byte
        {
             SUCCESS = 0,
             UNKNOWN_ERROR,
             NOT_MEMBER,
             NOT_ENUGHT_POINT,
        };
        public byte m_result;
        
        public Int32 m_donationPoint;
        
        /// <summary>
        /// Declared Int64, unlike its Int32 neighbours, so its Read and Write calls resolve to the
        /// Int64 overloads. Changing its type changes the layout that the other side must match.
        /// </summary>
        public Int64 m_currPoint;
        
        public Int32 m_guildCurrentPoint;
        
        public PKT_HS2C_GUILD_DONATION_POINT()
        {
        }

        public PKT_HS2C_GUILD_DONATION_POINT(ref byte result, ref Int32 donationPoint, ref Int64 currPoint, ref Int32 guildCurrentPoint)
        {
            this.m_result = result;
            this.m_donationPoint = donationPoint;
            this.m_currPoint = currPoint;
            this.m_guildCurrentPoint = guildCurrentPoint;
        }
        /// <summary>
        /// Reads all four fields whatever m_result holds, so a failure reply still carries the
        /// three amount fields.
        /// </summary>
        public PKT_HS2C_GUILD_DONATION_POINT(ref PacketReader reader) : this()
        {
            reader.Read(out this.m_result);
            reader.Read(out this.m_donationPoint);
            reader.Read(out this.m_currPoint);
            reader.Read(out this.m_guildCurrentPoint);
        }

        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(this.m_result);
            ar.Write(this.m_donationPoint);
            ar.Write(this.m_currPoint);
            ar.Write(this.m_guildCurrentPoint);
        }
    }

    /// <summary>
    /// Request of three fields in a fixed order: the uint task id, a UInt64 dungeon id and an Int32
    /// dungeon level.
    /// </summary>
    public class PKT_C2HS_ENTER_GUILD_DUNGEON
    {
        
        public uint m_taskId;
        
        public UInt64 m_dungeonId;
        
        public Int32 m_dungeonLevel;
        
        public PKT_C2HS_ENTER_GUILD_DUNGEON()
        {
        }

        public PKT_C2HS_ENTER_GUILD_DUNGEON(ref uint taskId, ref UInt64 dungeonId, ref Int32 dungeonLevel)
        {
            this.m_taskId = taskId;
            this.m_dungeonId = dungeonId;
            this.m_dungeonLevel = dungeonLevel;
        }
        public PKT_C2HS_ENTER_GUILD_DUNGEON(ref PacketReader reader) : this()
        {
            reader.Read(out this.m_taskId);
            reader.Read(out this.m_dungeonId);
            reader.Read(out this.m_dungeonLevel);
        }

        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(this.m_taskId);
            ar.Write(this.m_dungeonId);
            ar.Write(this.m_dungeonLevel);
        }
    }

    /// <summary>
    /// Result values run SUCCESS 0, UNKNOWN_ERROR 1, ERROR_DUNGEON_ID 2, DUPULICATE_JOIN 3,
    /// NOT_SAME_GUILD 4 and NOT_EXISTS_DUNGEON 5.
    /// </summary>
    public class PKT_HS2C_ENTER_GUILD_DUNGEON
    {
        public enum Result : byte
        {
             SUCCESS = 0,
             UNKNOWN_ERROR,
             ERROR_DUNGEON_ID,
             DUPULICATE_JOIN,
             NOT_SAME_GUILD,
             NOT_EXISTS_DUNGEON,
        };
        public byte m_result;
        
        public PKT_HS2C_ENTER_GUILD_DUNGEON()
        {
        }

        public PKT_HS2C_ENTER_GUILD_DUNGEON(ref byte result)
        {
            this.m_result = result;
        }
        public PKT_HS2C_ENTER_GUILD_DUNGEON(ref PacketReader reader) : this()
        {
            reader.Read(out this.m_result);
        }

        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(this.m_result);
        }
    }

    /// <summary>
    /// Request sending the task id and an Int32 m_isClear.
    /// </summary>
    public class PKT_C2HS_LEAVE_GUILD_DUNGEON
    {
        
        public uint m_taskId;
        
        /// <summary>
        /// Sent as a full Int32 rather than a bool, so any Int32 value passes through unchanged.
        /// </summary>
        public Int32 m_isClear;
        
        public PKT_C2HS_LEAVE_GUILD_DUNGEON()
        {
        }

        public PKT_C2HS_LEAVE_GUILD_DUNGEON(ref uint taskId, ref Int32 isClear)
        {
            this.m_taskId = taskId;
            this.m_isClear = isClear;
        }
        public PKT_C2HS_LEAVE_GUILD_DUNGEON(ref PacketReader reader) : this()
        {
            reader.Read(out this.m_taskId);
            reader.Read(out this.m_isClear);
        }

        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(this.m_taskId);
            ar.Write(this.m_isClear);
        }
    }

    /// <summary>
    /// Reply carrying the result byte followed by two Int32 values, gainPieceType then
    /// gainPieceCount.
    /// </summary>
    public class PKT_HS2C_LEAVE_GUILD_DUNGEON
    {
        public enum Result : byte
        {
             SUCCESS = 0,
             UNKNOWN_ERROR,
        };
        public byte m_result;
        
        public Int32 m_gainPieceType;
        
        public Int32 m_gainPieceCount;
        
        public PKT_HS2C_LEAVE_GUILD_DUNGEON()
        {
        }

        public PKT_HS2C_LEAVE_GUILD_DUNGEON(ref byte result, ref Int32 gainPieceType, ref Int32 gainPieceCount)
        {
            this.m_result = result;
            this.m_gainPieceType = gainPieceType;
            this.m_gainPieceCount = gainPieceCount;
        }
        /// <summary>
        /// The two Int32 fields are read after the result byte even when the result is
        /// UNKNOWN_ERROR (1), because the layout does not vary with the result.
        /// </summary>
        public PKT_HS2C_LEAVE_GUILD_DUNGEON(ref PacketReader reader) : this()
        {
            reader.Read(out this.m_result);
            reader.Read(out this.m_gainPieceType);
            reader.Read(out this.m_gainPieceCount);
        }

        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(this.m_result);
            ar.Write(this.m_gainPieceType);
            ar.Write(this.m_gainPieceCount);
        }
    }

    /// <summary>
    /// Request with only the task id.
    /// </summary>
    public class PKT_C2HS_GUILD_REFRESH_USER
    {
        
        public uint m_taskId;
        
        public PKT_C2HS_GUILD_REFRESH_USER()
        {
        }

        public PKT_C2HS_GUILD_REFRESH_USER(ref uint taskId)
        {
            this.m_taskId = taskId;
        }
        public PKT_C2HS_GUILD_REFRESH_USER(ref PacketReader reader) : this()
        {
            reader.Read(out this.m_taskId);
        }

        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(this.m_taskId);
        }
    }

    /// <summary>
    /// Its Result enum has only SUCCESS 0 and UNKNOWN_ERROR 1.
    /// </summary>
    public class PKT_HS2C_GUILD_REFRESH_USER
    {
        public enum Result : byte
        {
             SUCCESS = 0,
             UNKNOWN_ERROR,
        };
        public byte m_result;
        
        public PKT_HS2C_GUILD_REFRESH_USER()
        {
        }

        public PKT_HS2C_GUILD_REFRESH_USER(ref byte result)
        {
            this.m_result = result;
        }
        public PKT_HS2C_GUILD_REFRESH_USER(ref PacketReader reader) : this()
        {
            reader.Read(out this.m_result);
        }

        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(this.m_result);
        }
    }

    /// <summary>
    /// Result-only message whose enum has just SUCCESS 0 and UNKNOWN_ERROR 1.
    /// </summary>
    public class PKT_HS2C_OPEN_GUILD_DUNGEON
    {
        public enum Result : byte
        {
             SUCCESS = 0,
             UNKNOWN_ERROR,
        };
        public byte m_result;
        
        public PKT_HS2C_OPEN_GUILD_DUNGEON()
        {
        }

        public PKT_HS2C_OPEN_GUILD_DUNGEON(ref byte result)
        {
            this.m_result = result;
        }
        public PKT_HS2C_OPEN_GUILD_DUNGEON(ref PacketReader reader) : this()
        {
            reader.Read(out this.m_result);
        }

        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(this.m_result);
        }
    }

    /// <summary>
    /// Carries only a UInt64 dungeon id, with no result byte.
    /// </summary>
    public class PKT_HS2C_CLOSE_GUILD_DUNGEON
    {
        
        public UInt64 m_guildDungeonId;
        
        public PKT_HS2C_CLOSE_GUILD_DUNGEON()
        {
        }

        public PKT_HS2C_CLOSE_GUILD_DUNGEON(ref UInt64 guildDungeonId)
        {
            this.m_guildDungeonId = guildDungeonId;
        }
        public PKT_HS2C_CLOSE_GUILD_DUNGEON(ref PacketReader reader) : this()
        {
            reader.Read(out this.m_guildDungeonId);
        }

        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(this.m_guildDungeonId);
        }
    }

    /// <summary>
    /// The body is entirely whatever W2GuildHolyItem's own Serialize writes; this class adds no
    /// count or other framing.
    /// </summary>
    public class PKT_HS2C_GUILD_HOLY_ITEM
    {
        /// <summary>
        /// Initialized so the reader constructor has an existing instance to unserialize into.
        /// </summary>
        public W2GuildHolyItem m_guildHolyItem = new W2GuildHolyItem();
        
        public PKT_HS2C_GUILD_HOLY_ITEM()
        {
        }

        /// <summary>
        /// Replaces the initialized instance with the caller's argument.
        /// </summary>
        public PKT_HS2C_GUILD_HOLY_ITEM(ref W2GuildHolyItem guildHolyItem)
        {
            this.m_guildHolyItem = guildHolyItem;
        }
        /// <summary>
        /// Relies on the field initializer having already created m_guildHolyItem. UnSerialize then
        /// fills that instance from the reader instead of creating a new one.
        /// </summary>
        public PKT_HS2C_GUILD_HOLY_ITEM(ref PacketReader reader) : this()
        {
            this.m_guildHolyItem.UnSerialize(ref reader);
        }

        public void Serialize(ref PacketWriter ar)
        {
            this.m_guildHolyItem.Serialize(ref ar);
        }
    }

    /// <summary>
    /// Carries one Int32 remaining-point value, with no result byte and no task id.
    /// </summary>
    public class PKT_HS2C_GUILD_NOTICE_DUNGEON_POINT
    {
        
        public Int32 m_remainPoint;
        
        public PKT_HS2C_GUILD_NOTICE_DUNGEON_POINT()
        {
        }

        public PKT_HS2C_GUILD_NOTICE_DUNGEON_POINT(ref Int32 remainPoint)
        {
            this.m_remainPoint = remainPoint;
        }
        public PKT_HS2C_GUILD_NOTICE_DUNGEON_POINT(ref PacketReader reader) : this()
        {
            reader.Read(out this.m_remainPoint);
        }

        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(this.m_remainPoint);
        }
    }
}
