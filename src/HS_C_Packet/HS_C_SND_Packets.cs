/*
 * Builds outgoing client messages: each struct wraps one PKT_ payload built in its constructor and
 * implements ISND, so a sender holding only the interface can read a flag (IsEncrypt) and a buffer
 * size (GetBufferSize), then have RPC write the message into a PacketWriter. Every RPC writes a
 * ushort prefix of 0, then the struct's own ushort id, then hands the body to m_pkt.Serialize, so
 * types differ only in id, flag and payload fields. No state is shared between structs; each
 * instance owns its payload in m_pkt. Ids are distinct and rise in order of appearance, in bands
 * 1–5, 500–513, 1000–1025, 1500–1507, 2001–2007, 2500–2527 and 3000–3016.
 */
using UnityEngine;
using System.Collections.Generic;

using PelveVio;
using TypeDefine;

namespace HS_C_Packet
{
    /// <summary>
    /// Wraps a PKT_C2HS_KEEP_ALIVE built from a ulong time value. It is one of the few types whose
    /// IsEncrypt returns 0, together with ids 3 and 5 and the 2525–2527 group.
    /// </summary>
    public struct SND_C2HS_KEEP_ALIVE : ISND
    {
        /// <summary>
        /// Holds the payload that RPC serializes. It is public, so a caller may replace or edit it
        /// between construction and RPC, and the edited value is what gets written. A parameterless
        /// new or default(...) leaves it at its default value, and RPC would then serialize that
        /// default.
        /// </summary>
        public PKT_C2HS_KEEP_ALIVE m_pkt;

        /// <summary>
        /// Passing time by ref hands on this constructor's own copy of the argument, so the PKT
        /// constructor cannot reassign the caller's variable; the same holds for every ref argument
        /// passed in these constructors.
        /// </summary>
        public SND_C2HS_KEEP_ALIVE( ulong time )
        {
            m_pkt = new PKT_C2HS_KEEP_ALIVE( ref time );
        }

        /// <summary>
        /// Returns 0 for this message. RPC never reads this flag, so changing it alters only what
        /// the ISND caller is told, not the bytes RPC writes.
        /// </summary>
        public byte IsEncrypt()
        {
            return 0;
        }

        /// <summary>
        /// Returns a constant 2048 that does not depend on the payload; every struct here returns
        /// the same number, including those carrying strings and lists whose written length grows
        /// with their contents.
        /// </summary>
        public int GetBufferSize()
        {
            return 2048;
        }

        /// <summary>
        /// The writer is taken by ref, so every write advances the caller's own writer variable; if
        /// PacketWriter is a struct, this is what keeps the position change from landing in a
        /// discarded copy.
        /// </summary>
        public void RPC( ref PacketWriter ar )
        {
            // The leading ushort is 0 in every RPC here; it is written before the id, so the id is
            // always the second field in the stream.
            ushort prefix = 0;
            ar.Write( prefix );

            // Id 1 is this type's number; no other struct uses it, and changing it would change
            // which message a reader of the stream sees.
            ushort id = 1;
            ar.Write( id );

            // The body is written last by the payload itself through the same writer, so header
            // and body end up in one stream in that order.
            m_pkt.Serialize( ref ar );
        }
    }


    /// <summary>
    /// Wraps a PKT_C2HS_USER_KEEP_ALIVE built from a single byte; nothing in this struct reads that
    /// byte, it is only forwarded to the payload.
    /// </summary>
    public struct SND_C2HS_USER_KEEP_ALIVE : ISND
    {
        public PKT_C2HS_USER_KEEP_ALIVE m_pkt;

        public SND_C2HS_USER_KEEP_ALIVE( byte empty )
        {
            m_pkt = new PKT_C2HS_USER_KEEP_ALIVE( ref empty );
        }

        /// <summary>
        /// Returns 0, like SND_C2HS_KEEP_ALIVE.
        /// </summary>
        public byte IsEncrypt()
        {
            return 0;
        }

        public int GetBufferSize()
        {
            return 2048;
        }

        public void RPC( ref PacketWriter ar )
        {
            ushort prefix = 0;
            ar.Write( prefix );

            // Id 3, two above the keep-alive id 1.
            ushort id = 3;
            ar.Write( id );

            m_pkt.Serialize( ref ar );
        }
    }


    /// <summary>
    /// Carries a version string, an OSType byte and an int packetVersion, in that order, and
    /// returns flag 0; its id 5 is the last low id before the jump to 500.
    /// </summary>
    public struct SND_C2HS_CHECK_VERSION : ISND
    {
        public PKT_C2HS_CHECK_VERSION m_pkt;

        public SND_C2HS_CHECK_VERSION( string clientVersion, byte OSType, int packetVersion )
        {
            // A null clientVersion is passed on as is; this constructor makes no check, so any
            // handling of null lies in the payload.
            m_pkt = new PKT_C2HS_CHECK_VERSION( ref clientVersion, ref OSType, ref packetVersion );
        }

        public byte IsEncrypt()
        {
            return 0;
        }

        public int GetBufferSize()
        {
            return 2048;
        }

        public void RPC( ref PacketWriter ar )
        {
            ushort prefix = 0;
            ar.Write( prefix );

            ushort id = 5;
            ar.Write( id );

            m_pkt.Serialize( ref ar );
        }
    }

    /// <summary>
    /// First type with flag 1 in order of appearance; from here on every struct returns 1 except
    /// the three in the 2525–2527 range.
    /// </summary>
    public struct SND_C2HS_USER_LOGIN : ISND
    {
        public PKT_C2HS_USER_LOGIN m_pkt;

        public SND_C2HS_USER_LOGIN( uint hostRoomID, uint taskId, ulong accountId, int otpkey, string adId )
        {
            // Five values go to the payload in this order: hostRoomID, taskId, accountId, otpkey,
            // adId. hostRoomID and taskId are both uint, so swapping them at a call site still
            // compiles and would silently swap their positions in the payload.
            m_pkt = new PKT_C2HS_USER_LOGIN( ref hostRoomID, ref taskId, ref accountId, ref otpkey, ref adId );
        }

        public byte IsEncrypt()
        {
            return 1;
        }

        public int GetBufferSize()
        {
            return 2048;
        }

        public void RPC( ref PacketWriter ar )
        {
            ushort prefix = 0;
            ar.Write( prefix );

            // Id 500 opens the 500 band.
            ushort id = 500;
            ar.Write( id );

            m_pkt.Serialize( ref ar );
        }
    }

    /// <summary>
    /// Takes a uint, a ulong and a string; its id 502 is two above SND_C2HS_USER_LOGIN's 500.
    /// </summary>
    public struct SND_C2HS_USER_RE_LOGIN : ISND
    {
        public PKT_C2HS_USER_RE_LOGIN m_pkt;

        public SND_C2HS_USER_RE_LOGIN( uint hostRoomID, ulong accountId, string gameToken )
        {
            // gameToken is forwarded without any check; an empty or null string reaches the
            // payload unchanged.
            m_pkt = new PKT_C2HS_USER_RE_LOGIN( ref hostRoomID, ref accountId, ref gameToken );
        }

        public byte IsEncrypt()
        {
            return 1;
        }

        public int GetBufferSize()
        {
            return 2048;
        }

        public void RPC( ref PacketWriter ar )
        {
            ushort prefix = 0;
            ar.Write( prefix );

            ushort id = 502;
            ar.Write( id );

            m_pkt.Serialize( ref ar );
        }
    }

    /// <summary>
    /// Carries taskId, heroIndex and nickName. taskId and heroIndex are both uint, so the compiler
    /// does not catch them being passed in swapped order.
    /// </summary>
    public struct SND_C2HS_INIT_NEW_VI : ISND
    {
        public PKT_C2HS_INIT_NEW_VI m_pkt;

        public SND_C2HS_INIT_NEW_VI( uint taskId, uint heroIndex, string nickName )
        {
            m_pkt = new PKT_C2HS_INIT_NEW_VI( ref taskId, ref heroIndex, ref nickName );
        }

        public byte IsEncrypt()
        {
            return 1;
        }

        public int GetBufferSize()
        {
            return 2048;
        }

        public void RPC( ref PacketWriter ar )
        {
            ushort prefix = 0;
            ar.Write( prefix );

            // Id 504.
            ushort id = 504;
            ar.Write( id );

            m_pkt.Serialize( ref ar );
        }
    }

    /// <summary>
    /// Only taskId travels in the payload; id 506.
    /// </summary>
    public struct SND_C2HS_REWARD_NEWVI_USER : ISND
    {
        public PKT_C2HS_REWARD_NEWVI_USER m_pkt;

        public SND_C2HS_REWARD_NEWVI_USER( uint taskId )
        {
            m_pkt = new PKT_C2HS_REWARD_NEWVI_USER( ref taskId );
        }

        public byte IsEncrypt()
        {
            return 1;
        }

        public int GetBufferSize()
        {
            return 2048;
        }

        public void RPC( ref PacketWriter ar )
        {
            ushort prefix = 0;
            ar.Write( prefix );

            ushort id = 506;
            ar.Write( id );

            m_pkt.Serialize( ref ar );
        }
    }

    /// <summary>
    /// Takes a uint and a string; the id is 509.
    /// </summary>
    public struct SND_C2HS_INSERT_KIND_PLAYER : ISND
    {
        public PKT_C2HS_INSERT_KIND_PLAYER m_pkt;

        public SND_C2HS_INSERT_KIND_PLAYER( uint taskId, string nickName )
        {
            m_pkt = new PKT_C2HS_INSERT_KIND_PLAYER( ref taskId, ref nickName );
        }

        public byte IsEncrypt()
        {
            return 1;
        }

        public int GetBufferSize()
        {
            return 2048;
        }

        public void RPC( ref PacketWriter ar )
        {
            ushort prefix = 0;
            ar.Write( prefix );

            ushort id = 509;
            ar.Write( id );

            m_pkt.Serialize( ref ar );
        }
    }

    /// <summary>
    /// Same constructor signature as SND_C2HS_INSERT_KIND_PLAYER (uint, string); only the payload
    /// type and the id 511 tell them apart, so picking the wrong struct still compiles.
    /// </summary>
    public struct SND_C2HS_UPDATE_NICK_NAME : ISND
    {
        public PKT_C2HS_UPDATE_NICK_NAME m_pkt;

        public SND_C2HS_UPDATE_NICK_NAME( uint taskId, string nickName )
        {
            m_pkt = new PKT_C2HS_UPDATE_NICK_NAME( ref taskId, ref nickName );
        }

        public byte IsEncrypt()
        {
            return 1;
        }

        public int GetBufferSize()
        {
            return 2048;
        }

        public void RPC( ref PacketWriter ar )
        {
            ushort prefix = 0;
            ar.Write( prefix );

            ushort id = 511;
            ar.Write( id );

            m_pkt.Serialize( ref ar );
        }
    }

    /// <summary>
    /// languageCode is an int forwarded as given, with no range check here; id 513 ends the 500
    /// band.
    /// </summary>
    public struct SND_C2HS_UPDATE_LANGUAGE_CODE : ISND
    {
        public PKT_C2HS_UPDATE_LANGUAGE_CODE m_pkt;

        public SND_C2HS_UPDATE_LANGUAGE_CODE( uint taskId, int languageCode )
        {
            m_pkt = new PKT_C2HS_UPDATE_LANGUAGE_CODE( ref taskId, ref languageCode );
        }

        public byte IsEncrypt()
        {
            return 1;
        }

        public int GetBufferSize()
        {
            return 2048;
        }

        public void RPC( ref PacketWriter ar )
        {
            ushort prefix = 0;
            ar.Write( prefix );

            ushort id = 513;
            ar.Write( id );

            m_pkt.Serialize( ref ar );
        }
    }

    /// <summary>
    /// Id 1000 opens a new band. The payload holds only taskId, as it does for ids 1014, 1016 and
    /// 1020 that follow.
    /// </summary>
    public struct SND_C2HS_GET_MY_INFO : ISND
    {
        public PKT_C2HS_GET_MY_INFO m_pkt;

        public SND_C2HS_GET_MY_INFO( uint taskId )
        {
            m_pkt = new PKT_C2HS_GET_MY_INFO( ref taskId );
        }

        public byte IsEncrypt()
        {
            return 1;
        }

        public int GetBufferSize()
        {
            return 2048;
        }

        public void RPC( ref PacketWriter ar )
        {
            ushort prefix = 0;
            ar.Write( prefix );

            ushort id = 1000;
            ar.Write( id );

            m_pkt.Serialize( ref ar );
        }
    }

    /// <summary>
    /// Only taskId is passed; id 1014.
    /// </summary>
    public struct SND_C2HS_GET_MY_CHALLENGE_TOWER_INFO : ISND
    {
        public PKT_C2HS_GET_MY_CHALLENGE_TOWER_INFO m_pkt;

        public SND_C2HS_GET_MY_CHALLENGE_TOWER_INFO( uint taskId )
        {
            m_pkt = new PKT_C2HS_GET_MY_CHALLENGE_TOWER_INFO( ref taskId );
        }

        public byte IsEncrypt()
        {
            return 1;
        }

        public int GetBufferSize()
        {
            return 2048;
        }

        public void RPC( ref PacketWriter ar )
        {
            ushort prefix = 0;
            ar.Write( prefix );

            ushort id = 1014;
            ar.Write( id );

            m_pkt.Serialize( ref ar );
        }
    }

    /// <summary>
    /// Only taskId is passed; id 1016.
    /// </summary>
    public struct SND_C2HS_GET_MY_ITEM_INFO : ISND
    {
        public PKT_C2HS_GET_MY_ITEM_INFO m_pkt;

        public SND_C2HS_GET_MY_ITEM_INFO( uint taskId )
        {
            m_pkt = new PKT_C2HS_GET_MY_ITEM_INFO( ref taskId );
        }

        public byte IsEncrypt()
        {
            return 1;
        }

        public int GetBufferSize()
        {
            return 2048;
        }

        public void RPC( ref PacketWriter ar )
        {
            ushort prefix = 0;
            ar.Write( prefix );

            ushort id = 1016;
            ar.Write( id );

            m_pkt.Serialize( ref ar );
        }
    }

    /// <summary>
    /// Takes a byte named empty like SND_C2HS_USER_KEEP_ALIVE, but returns flag 1 where that one
    /// returns 0; id 1018.
    /// </summary>
    public struct SND_C2HS_NOTICE_MSG : ISND
    {
        public PKT_C2HS_NOTICE_MSG m_pkt;

        public SND_C2HS_NOTICE_MSG( byte empty )
        {
            m_pkt = new PKT_C2HS_NOTICE_MSG( ref empty );
        }

        public byte IsEncrypt()
        {
            return 1;
        }

        public int GetBufferSize()
        {
            return 2048;
        }

        public void RPC( ref PacketWriter ar )
        {
            ushort prefix = 0;
            ar.Write( prefix );

            ushort id = 1018;
            ar.Write( id );

            m_pkt.Serialize( ref ar );
        }
    }

    /// <summary>
    /// Only taskId is passed; id 1020.
    /// </summary>
    public struct SND_C2HS_NEW_FEATURE_MSG : ISND
    {
        public PKT_C2HS_NEW_FEATURE_MSG m_pkt;

        public SND_C2HS_NEW_FEATURE_MSG( uint taskId )
        {
            m_pkt = new PKT_C2HS_NEW_FEATURE_MSG( ref taskId );
        }

        public byte IsEncrypt()
        {
            return 1;
        }

        public int GetBufferSize()
        {
            return 2048;
        }

        public void RPC( ref PacketWriter ar )
        {
            ushort prefix = 0;
            ar.Write( prefix );

            ushort id = 1020;
            ar.Write( id );

            m_pkt.Serialize( ref ar );
        }
    }

    /// <summary>
    /// presetIndex is a signed int, so negative values reach the payload unchecked; id 1023.
    /// </summary>
    public struct SND_C2HS_SELECT_PRESET_INDEX : ISND
    {
        public PKT_C2HS_SELECT_PRESET_INDEX m_pkt;

        public SND_C2HS_SELECT_PRESET_INDEX( uint taskId, int presetIndex )
        {
            m_pkt = new PKT_C2HS_SELECT_PRESET_INDEX( ref taskId, ref presetIndex );
        }

        public byte IsEncrypt()
        {
            return 1;
        }

        public int GetBufferSize()
        {
            return 2048;
        }

        public void RPC( ref PacketWriter ar )
        {
            ushort prefix = 0;
            ar.Write( prefix );

            ushort id = 1023;
            ar.Write( id );

            m_pkt.Serialize( ref ar );
        }
    }

    /// <summary>
    /// tutorialIndex is a uint, unlike presetIndex above, so it cannot be negative; id 1025 is the
    /// last of the 1000 band.
    /// </summary>
    public struct SND_C2HS_COMPLETE_TUTORIAL : ISND
    {
        public PKT_C2HS_COMPLETE_TUTORIAL m_pkt;

        public SND_C2HS_COMPLETE_TUTORIAL( uint taskId, uint tutorialIndex )
        {
            m_pkt = new PKT_C2HS_COMPLETE_TUTORIAL( ref taskId, ref tutorialIndex );
        }

        public byte IsEncrypt()
        {
            return 1;
        }

        public int GetBufferSize()
        {
            return 2048;
        }

        public void RPC( ref PacketWriter ar )
        {
            ushort prefix = 0;
            ar.Write( prefix );

            ushort id = 1025;
            ar.Write( id );

            m_pkt.Serialize( ref ar );
        }
    }

    /// <summary>
    /// Only taskId is passed; id 1500 opens the next band.
    /// </summary>
    public struct SND_C2HS_GET_MY_MAIL_LIST : ISND
    {
        public PKT_C2HS_GET_MY_MAIL_LIST m_pkt;

        public SND_C2HS_GET_MY_MAIL_LIST( uint taskId )
        {
            m_pkt = new PKT_C2HS_GET_MY_MAIL_LIST( ref taskId );
        }

        public byte IsEncrypt()
        {
            return 1;
        }

        public int GetBufferSize()
        {
            return 2048;
        }

        public void RPC( ref PacketWriter ar )
        {
            ushort prefix = 0;
            ar.Write( prefix );

            ushort id = 1500;
            ar.Write( id );

            m_pkt.Serialize( ref ar );
        }
    }

    /// <summary>
    /// The only payload here built from a List&lt;ulong&gt;. The list reference is handed on, not
    /// duplicated, so if the payload keeps it, changes the caller makes to the list before RPC runs
    /// will appear in what is serialized. A null list is not rejected here.
    /// </summary>
    public struct SND_C2HS_READ_MAILS : ISND
    {
        public PKT_C2HS_READ_MAILS m_pkt;

        public SND_C2HS_READ_MAILS( uint taskId, List<ulong> mailIDs )
        {
            m_pkt = new PKT_C2HS_READ_MAILS( ref taskId, ref mailIDs );
        }

        public byte IsEncrypt()
        {
            return 1;
        }

        public int GetBufferSize()
        {
            return 2048;
        }

        public void RPC( ref PacketWriter ar )
        {
            ushort prefix = 0;
            ar.Write( prefix );

            ushort id = 1505;
            ar.Write( id );

            m_pkt.Serialize( ref ar );
        }
    }

    /// <summary>
    /// Only taskId is passed; id 1507.
    /// </summary>
    public struct SND_C2HS_READ_ALL_MAIL : ISND
    {
        public PKT_C2HS_READ_ALL_MAIL m_pkt;

        public SND_C2HS_READ_ALL_MAIL( uint taskId )
        {
            m_pkt = new PKT_C2HS_READ_ALL_MAIL( ref taskId );
        }

        public byte IsEncrypt()
        {
            return 1;
        }

        public int GetBufferSize()
        {
            return 2048;
        }

        public void RPC( ref PacketWriter ar )
        {
            ushort prefix = 0;
            ar.Write( prefix );

            ushort id = 1507;
            ar.Write( id );

            m_pkt.Serialize( ref ar );
        }
    }

    /// <summary>
    /// Carries a byte communityType and a ulong communityNumber after taskId; id 2001 opens the
    /// 2000 band.
    /// </summary>
    public struct SND_C2HS_SELECT_COMMUNITY : ISND
    {
        public PKT_C2HS_SELECT_COMMUNITY m_pkt;

        public SND_C2HS_SELECT_COMMUNITY( uint taskId, byte communityType, ulong communityNumber )
        {
            m_pkt = new PKT_C2HS_SELECT_COMMUNITY( ref taskId, ref communityType, ref communityNumber );
        }

        public byte IsEncrypt()
        {
            return 1;
        }

        public int GetBufferSize()
        {
            return 2048;
        }

        public void RPC( ref PacketWriter ar )
        {
            ushort prefix = 0;
            ar.Write( prefix );

            ushort id = 2001;
            ar.Write( id );

            m_pkt.Serialize( ref ar );
        }
    }

    /// <summary>
    /// Only taskId is passed; id 2003.
    /// </summary>
    public struct SND_C2HS_GET_RECOMMEND_COMMUNITY : ISND
    {
        public PKT_C2HS_GET_RECOMMEND_COMMUNITY m_pkt;

        public SND_C2HS_GET_RECOMMEND_COMMUNITY( uint taskId )
        {
            m_pkt = new PKT_C2HS_GET_RECOMMEND_COMMUNITY( ref taskId );
        }

        public byte IsEncrypt()
        {
            return 1;
        }

        public int GetBufferSize()
        {
            return 2048;
        }

        public void RPC( ref PacketWriter ar )
        {
            ushort prefix = 0;
            ar.Write( prefix );

            ushort id = 2003;
            ar.Write( id );

            m_pkt.Serialize( ref ar );
        }
    }

    /// <summary>
    /// Sends no taskId; the payload gets communityType, sender and chatMsg. sender and chatMsg are
    /// both strings, so swapping them at a call site compiles. Text length is not limited here,
    /// while GetBufferSize still returns 2048.
    /// </summary>
    public struct SND_C2HS_CHAT_MSG : ISND
    {
        public PKT_C2HS_CHAT_MSG m_pkt;

        public SND_C2HS_CHAT_MSG( byte communityType, string sender, string chatMsg )
        {
            m_pkt = new PKT_C2HS_CHAT_MSG( ref communityType, ref sender, ref chatMsg );
        }

        public byte IsEncrypt()
        {
            return 1;
        }

        public int GetBufferSize()
        {
            return 2048;
        }

        public void RPC( ref PacketWriter ar )
        {
            ushort prefix = 0;
            ar.Write( prefix );

            ushort id = 2005;
            ar.Write( id );

            m_pkt.Serialize( ref ar );
        }
    }

    /// <summary>
    /// Same inputs as SND_C2HS_CHAT_MSG with a TypeDefine.W2Item inserted second; id 2007.
    /// </summary>
    public struct SND_C2HS_CHAT_MSG_ITEM : ISND
    {
        public PKT_C2HS_CHAT_MSG_ITEM m_pkt;

        public SND_C2HS_CHAT_MSG_ITEM( byte communityType, TypeDefine.W2Item item, string sender, string chatMsg )
        {
            m_pkt = new PKT_C2HS_CHAT_MSG_ITEM( ref communityType, ref item, ref sender, ref chatMsg );
        }

        public byte IsEncrypt()
        {
            return 1;
        }

        public int GetBufferSize()
        {
            return 2048;
        }

        public void RPC( ref PacketWriter ar )
        {
            ushort prefix = 0;
            ar.Write( prefix );

            ushort id = 2007;
            ar.Write( id );

            m_pkt.Serialize( ref ar );
        }
    }

    /// <summary>
    /// Only taskId is passed; id 2500 opens the 2500 band.
    /// </summary>
    public struct SND_C2HS_ENTER_SHOP : ISND
    {
        public PKT_C2HS_ENTER_SHOP m_pkt;

        public SND_C2HS_ENTER_SHOP( uint taskId )
        {
            m_pkt = new PKT_C2HS_ENTER_SHOP( ref taskId );
        }

        public byte IsEncrypt()
        {
            return 1;
        }

        public int GetBufferSize()
        {
            return 2048;
        }

        public void RPC( ref PacketWriter ar )
        {
            ushort prefix = 0;
            ar.Write( prefix );

            ushort id = 2500;
            ar.Write( id );

            m_pkt.Serialize( ref ar );
        }
    }

    /// <summary>
    /// Only taskId is passed; id 2503.
    /// </summary>
    public struct SND_C2HS_ENTER_PACKAGE_SHOP : ISND
    {
        public PKT_C2HS_ENTER_PACKAGE_SHOP m_pkt;

        public SND_C2HS_ENTER_PACKAGE_SHOP( uint taskId )
        {
            m_pkt = new PKT_C2HS_ENTER_PACKAGE_SHOP( ref taskId );
        }

        public byte IsEncrypt()
        {
            return 1;
        }

        public int GetBufferSize()
        {
            return 2048;
        }

        public void RPC( ref PacketWriter ar )
        {
            ushort prefix = 0;
            ar.Write( prefix );

            ushort id = 2503;
            ar.Write( id );

            m_pkt.Serialize( ref ar );
        }
    }

    /// <summary>
    /// Only taskId is passed; id 2507.
    /// </summary>
    public struct SND_C2HS_ENTER_MILEAGE_SHOP : ISND
    {
        public PKT_C2HS_ENTER_MILEAGE_SHOP m_pkt;

        public SND_C2HS_ENTER_MILEAGE_SHOP( uint taskId )
        {
            m_pkt = new PKT_C2HS_ENTER_MILEAGE_SHOP( ref taskId );
        }

        public byte IsEncrypt()
        {
            return 1;
        }

        public int GetBufferSize()
        {
            return 2048;
        }

        public void RPC( ref PacketWriter ar )
        {
            ushort prefix = 0;
            ar.Write( prefix );

            ushort id = 2507;
            ar.Write( id );

            m_pkt.Serialize( ref ar );
        }
    }

    /// <summary>
    /// Carries taskId and an int shopIdx; id 2510.
    /// </summary>
    public struct SND_C2HS_BEGIN_AD : ISND
    {
        public PKT_C2HS_BEGIN_AD m_pkt;

        public SND_C2HS_BEGIN_AD( uint taskId, int shopIdx )
        {
            m_pkt = new PKT_C2HS_BEGIN_AD( ref taskId, ref shopIdx );
        }

        public byte IsEncrypt()
        {
            return 1;
        }

        public int GetBufferSize()
        {
            return 2048;
        }

        public void RPC( ref PacketWriter ar )
        {
            ushort prefix = 0;
            ar.Write( prefix );

            ushort id = 2510;
            ar.Write( id );

            m_pkt.Serialize( ref ar );
        }
    }

    /// <summary>
    /// The byte result sits between taskId and shopIdx in the argument order, unlike
    /// SND_C2HS_BEGIN_AD, where shopIdx follows taskId directly; id 2512.
    /// </summary>
    public struct SND_C2HS_END_AD : ISND
    {
        public PKT_C2HS_END_AD m_pkt;

        public SND_C2HS_END_AD( uint taskId, byte result, int shopIdx )
        {
            m_pkt = new PKT_C2HS_END_AD( ref taskId, ref result, ref shopIdx );
        }

        public byte IsEncrypt()
        {
            return 1;
        }

        public int GetBufferSize()
        {
            return 2048;
        }

        public void RPC( ref PacketWriter ar )
        {
            ushort prefix = 0;
            ar.Write( prefix );

            ushort id = 2512;
            ar.Write( id );

            m_pkt.Serialize( ref ar );
        }
    }

    /// <summary>
    /// Same (uint, int) signature as SND_C2HS_BEGIN_AD and SND_C2HS_BUY_SHOP_SLOT; apart from the
    /// payload type, only the id 2514 distinguishes what is written.
    /// </summary>
    public struct SND_C2HS_BUY_SHOP_ITEM : ISND
    {
        public PKT_C2HS_BUY_SHOP_ITEM m_pkt;

        public SND_C2HS_BUY_SHOP_ITEM( uint taskId, int shopIdx )
        {
            m_pkt = new PKT_C2HS_BUY_SHOP_ITEM( ref taskId, ref shopIdx );
        }

        public byte IsEncrypt()
        {
            return 1;
        }

        public int GetBufferSize()
        {
            return 2048;
        }

        public void RPC( ref PacketWriter ar )
        {
            ushort prefix = 0;
            ar.Write( prefix );

            ushort id = 2514;
            ar.Write( id );

            m_pkt.Serialize( ref ar );
        }
    }

    /// <summary>
    /// The int here is named mileageshopIdx; id 2516.
    /// </summary>
    public struct SND_C2HS_BUY_SHOP_ITEM_BY_MILEAGE : ISND
    {
        public PKT_C2HS_BUY_SHOP_ITEM_BY_MILEAGE m_pkt;

        public SND_C2HS_BUY_SHOP_ITEM_BY_MILEAGE( uint taskId, int mileageshopIdx )
        {
            m_pkt = new PKT_C2HS_BUY_SHOP_ITEM_BY_MILEAGE( ref taskId, ref mileageshopIdx );
        }

        public byte IsEncrypt()
        {
            return 1;
        }

        public int GetBufferSize()
        {
            return 2048;
        }

        public void RPC( ref PacketWriter ar )
        {
            ushort prefix = 0;
            ar.Write( prefix );

            ushort id = 2516;
            ar.Write( id );

            m_pkt.Serialize( ref ar );
        }
    }

    /// <summary>
    /// Takes an int shopPackageIdx; id 2517.
    /// </summary>
    public struct SND_C2HS_BUY_SHOP_PACKAGE_ITEM : ISND
    {
        public PKT_C2HS_BUY_SHOP_PACKAGE_ITEM m_pkt;

        public SND_C2HS_BUY_SHOP_PACKAGE_ITEM( uint taskId, int shopPackageIdx )
        {
            m_pkt = new PKT_C2HS_BUY_SHOP_PACKAGE_ITEM( ref taskId, ref shopPackageIdx );
        }

        public byte IsEncrypt()
        {
            return 1;
        }

        public int GetBufferSize()
        {
            return 2048;
        }

        public void RPC( ref PacketWriter ar )
        {
            ushort prefix = 0;
            ar.Write( prefix );

            ushort id = 2517;
            ar.Write( id );

            m_pkt.Serialize( ref ar );
        }
    }

    /// <summary>
    /// Takes an int shopIdx; id 2519.
    /// </summary>
    public struct SND_C2HS_BUY_SHOP_SLOT : ISND
    {
        public PKT_C2HS_BUY_SHOP_SLOT m_pkt;

        public SND_C2HS_BUY_SHOP_SLOT( uint taskId, int shopIdx )
        {
            m_pkt = new PKT_C2HS_BUY_SHOP_SLOT( ref taskId, ref shopIdx );
        }

        public byte IsEncrypt()
        {
            return 1;
        }

        public int GetBufferSize()
        {
            return 2048;
        }

        public void RPC( ref PacketWriter ar )
        {
            ushort prefix = 0;
            ar.Write( prefix );

            ushort id = 2519;
            ar.Write( id );

            m_pkt.Serialize( ref ar );
        }
    }

    /// <summary>
    /// Carries two strings, purchaseData and signature, after taskId and shopIdx. Both are strings,
    /// so the compiler does not check their order at a call site; id 2522.
    /// </summary>
    public struct SND_C2HS_CHECK_BILL : ISND
    {
        public PKT_C2HS_CHECK_BILL m_pkt;

        public SND_C2HS_CHECK_BILL( uint taskId, int shopIdx, string purchaseData, string signature )
        {
            m_pkt = new PKT_C2HS_CHECK_BILL( ref taskId, ref shopIdx, ref purchaseData, ref signature );
        }

        public byte IsEncrypt()
        {
            return 1;
        }

        public int GetBufferSize()
        {
            return 2048;
        }

        public void RPC( ref PacketWriter ar )
        {
            ushort prefix = 0;
            ar.Write( prefix );

            ushort id = 2522;
            ar.Write( id );

            m_pkt.Serialize( ref ar );
        }
    }

    /// <summary>
    /// Five values pass through: taskId, shopIdx, a ulong transactionId and two strings, productId
    /// and orderId, whose order is again unchecked by type; id 2523.
    /// </summary>
    public struct SND_C2HS_CHECK_BILL_DEV : ISND
    {
        public PKT_C2HS_CHECK_BILL_DEV m_pkt;

        public SND_C2HS_CHECK_BILL_DEV( uint taskId, int shopIdx, ulong transactionId, string productId, string orderId )
        {
            m_pkt = new PKT_C2HS_CHECK_BILL_DEV( ref taskId, ref shopIdx, ref transactionId, ref productId, ref orderId );
        }

        public byte IsEncrypt()
        {
            return 1;
        }

        public int GetBufferSize()
        {
            return 2048;
        }

        public void RPC( ref PacketWriter ar )
        {
            ushort prefix = 0;
            ar.Write( prefix );

            ushort id = 2523;
            ar.Write( id );

            m_pkt.Serialize( ref ar );
        }
    }

    /// <summary>
    /// Starts the 2525–2527 run whose IsEncrypt returns 0, the only flag-0 types after id 5. Only
    /// taskId is passed.
    /// </summary>
    public struct SND_C2HS_CHECK_BILL_IOS_START : ISND
    {
        public PKT_C2HS_CHECK_BILL_IOS_START m_pkt;

        public SND_C2HS_CHECK_BILL_IOS_START( uint taskId )
        {
            m_pkt = new PKT_C2HS_CHECK_BILL_IOS_START( ref taskId );
        }

        /// <summary>
        /// Returns 0, unlike the neighbouring bill types 2522 and 2523, which return 1.
        /// </summary>
        public byte IsEncrypt()
        {
            return 0;
        }

        public int GetBufferSize()
        {
            return 2048;
        }

        public void RPC( ref PacketWriter ar )
        {
            ushort prefix = 0;
            ar.Write( prefix );

            ushort id = 2525;
            ar.Write( id );

            m_pkt.Serialize( ref ar );
        }
    }

    /// <summary>
    /// Carries a string receipt_partial after taskId; it also returns flag 0; id 2526.
    /// </summary>
    public struct SND_C2HS_CHECK_BILL_IOS : ISND
    {
        public PKT_C2HS_CHECK_BILL_IOS m_pkt;

        public SND_C2HS_CHECK_BILL_IOS( uint taskId, string receipt_partial )
        {
            m_pkt = new PKT_C2HS_CHECK_BILL_IOS( ref taskId, ref receipt_partial );
        }

        public byte IsEncrypt()
        {
            return 0;
        }

        public int GetBufferSize()
        {
            return 2048;
        }

        public void RPC( ref PacketWriter ar )
        {
            ushort prefix = 0;
            ar.Write( prefix );

            ushort id = 2526;
            ar.Write( id );

            m_pkt.Serialize( ref ar );
        }
    }

    /// <summary>
    /// Carries taskId and shopIdx with flag 0; id 2527 is the highest in the 2500 band.
    /// </summary>
    public struct SND_C2HS_CHECK_BILL_IOS_END : ISND
    {
        public PKT_C2HS_CHECK_BILL_IOS_END m_pkt;

        public SND_C2HS_CHECK_BILL_IOS_END( uint taskId, int shopIdx )
        {
            m_pkt = new PKT_C2HS_CHECK_BILL_IOS_END( ref taskId, ref shopIdx );
        }

        public byte IsEncrypt()
        {
            return 0;
        }

        public int GetBufferSize()
        {
            return 2048;
        }

        public void RPC( ref PacketWriter ar )
        {
            ushort prefix = 0;
            ar.Write( prefix );

            ushort id = 2527;
            ar.Write( id );

            m_pkt.Serialize( ref ar );
        }
    }

    /// <summary>
    /// floorId and moebiusFlag are both ushort, so they can be swapped at a call site without a
    /// compiler error; id 3000 opens the last band.
    /// </summary>
    public struct SND_C2HS_ENTER_WORLD : ISND
    {
        public PKT_C2HS_ENTER_WORLD m_pkt;

        public SND_C2HS_ENTER_WORLD( uint taskId, ushort floorId, ushort moebiusFlag )
        {
            m_pkt = new PKT_C2HS_ENTER_WORLD( ref taskId, ref floorId, ref moebiusFlag );
        }

        public byte IsEncrypt()
        {
            return 1;
        }

        public int GetBufferSize()
        {
            return 2048;
        }

        public void RPC( ref PacketWriter ar )
        {
            ushort prefix = 0;
            ar.Write( prefix );

            ushort id = 3000;
            ar.Write( id );

            m_pkt.Serialize( ref ar );
        }
    }

    /// <summary>
    /// Takes seven arguments, as many as SND_C2HS_RETURN_LOBBY, including a MonsterKillInfo, a
    /// List&lt;W2SimpleItem&gt; of drops and a bool; the list reference is passed on whole, as with
    /// the mail ids; id 3003.
    /// </summary>
    public struct SND_C2HS_END_FLOOR : ISND
    {
        public PKT_C2HS_END_FLOOR m_pkt;

        public SND_C2HS_END_FLOOR( uint taskId, ushort floorId, int getCurrentFloorExp, int getGold, TypeDefine.MonsterKillInfo monsterKillInfo, List<TypeDefine.W2SimpleItem> dropItems, bool useBlessingStone )
        {
            // getCurrentFloorExp and getGold are both int, so their argument positions are
            // interchangeable to the compiler.
            m_pkt = new PKT_C2HS_END_FLOOR( ref taskId, ref floorId, ref getCurrentFloorExp, ref getGold, ref monsterKillInfo, ref dropItems, ref useBlessingStone );
        }

        public byte IsEncrypt()
        {
            return 1;
        }

        public int GetBufferSize()
        {
            return 2048;
        }

        public void RPC( ref PacketWriter ar )
        {
            ushort prefix = 0;
            ar.Write( prefix );

            ushort id = 3003;
            ar.Write( id );

            m_pkt.Serialize( ref ar );
        }
    }

    /// <summary>
    /// Differs from SND_C2HS_END_FLOOR in order and content: a byte returnType comes right after
    /// taskId, and there is no trailing bool; id 3007.
    /// </summary>
    public struct SND_C2HS_RETURN_LOBBY : ISND
    {
        public PKT_C2HS_RETURN_LOBBY m_pkt;

        public SND_C2HS_RETURN_LOBBY( uint taskId, byte returnType, ushort floorId, int getCurrentFloorExp, int getGold, TypeDefine.MonsterKillInfo monsterKillInfo, List<TypeDefine.W2SimpleItem> dropItems )
        {
            m_pkt = new PKT_C2HS_RETURN_LOBBY( ref taskId, ref returnType, ref floorId, ref getCurrentFloorExp, ref getGold, ref monsterKillInfo, ref dropItems );
        }

        public byte IsEncrypt()
        {
            return 1;
        }

        public int GetBufferSize()
        {
            return 2048;
        }

        public void RPC( ref PacketWriter ar )
        {
            ushort prefix = 0;
            ar.Write( prefix );

            ushort id = 3007;
            ar.Write( id );

            m_pkt.Serialize( ref ar );
        }
    }

    /// <summary>
    /// Unlike its neighbours it sends no taskId; the single int accoumExp is the whole payload
    /// input; id 3010.
    /// </summary>
    public struct SND_C2HS_LEVEL_UP : ISND
    {
        public PKT_C2HS_LEVEL_UP m_pkt;

        public SND_C2HS_LEVEL_UP( int accoumExp )
        {
            m_pkt = new PKT_C2HS_LEVEL_UP( ref accoumExp );
        }

        public byte IsEncrypt()
        {
            return 1;
        }

        public int GetBufferSize()
        {
            return 2048;
        }

        public void RPC( ref PacketWriter ar )
        {
            ushort prefix = 0;
            ar.Write( prefix );

            ushort id = 3010;
            ar.Write( id );

            m_pkt.Serialize( ref ar );
        }
    }

    /// <summary>
    /// Only taskId is passed; id 3012.
    /// </summary>
    public struct SND_C2HS_RESURRECTION : ISND
    {
        public PKT_C2HS_RESURRECTION m_pkt;

        public SND_C2HS_RESURRECTION( uint taskId )
        {
            m_pkt = new PKT_C2HS_RESURRECTION( ref taskId );
        }

        public byte IsEncrypt()
        {
            return 1;
        }

        public int GetBufferSize()
        {
            return 2048;
        }

        public void RPC( ref PacketWriter ar )
        {
            ushort prefix = 0;
            ar.Write( prefix );

            ushort id = 3012;
            ar.Write( id );

            m_pkt.Serialize( ref ar );
        }
    }

    /// <summary>
    /// Carries a ushort slotType and an int enchantCount after taskId; id 3014.
    /// </summary>
    public struct SND_C2HS_ENCHANT_SLOT : ISND
    {
        public PKT_C2HS_ENCHANT_SLOT m_pkt;

        public SND_C2HS_ENCHANT_SLOT( uint taskId, ushort slotType, int enchantCount )
        {
            m_pkt = new PKT_C2HS_ENCHANT_SLOT( ref taskId, ref slotType, ref enchantCount );
        }

        public byte IsEncrypt()
        {
            return 1;
        }

        public int GetBufferSize()
        {
            return 2048;
        }

        public void RPC( ref PacketWriter ar )
        {
            ushort prefix = 0;
            ar.Write( prefix );

            ushort id = 3014;
            ar.Write( id );

            m_pkt.Serialize( ref ar );
        }
    }

    /// <summary>
    /// Carries a ulong itemID and an int refineCount after taskId; its id 3016 is the highest used
    /// here.
    /// </summary>
    public struct SND_C2HS_REFINE_ITEM : ISND
    {
        public PKT_C2HS_REFINE_ITEM m_pkt;

        public SND_C2HS_REFINE_ITEM( uint taskId, ulong itemID, int refineCount )
        {
            m_pkt = new PKT_C2HS_REFINE_ITEM( ref taskId, ref itemID, ref refineCount );
        }

        public byte IsEncrypt()
        {
            return 1;
        }

        public int GetBufferSize()
        {
            return 2048;
        }

        public void RPC( ref PacketWriter ar )
        {
            ushort prefix = 0;
            ar.Write( prefix );

            ushort id = 3016;
            ar.Write( id );

            m_pkt.Serialize( ref ar );
        }
    }
}
