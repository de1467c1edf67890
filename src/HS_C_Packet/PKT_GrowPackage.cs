/*
 * Defines packets for asking for package status, sending the status list, a status result, marking
 * a package active, and claiming a package reward with its result. The status list reply writes a
 * UInt16 count, then each W2PackageInfo's own bytes, and rebuilds the list the same way on read.
 * The result reply and the list reply are separate classes, and nothing here links them. Every
 * class reads its fields in the order its Serialize writes them.
 */
using System;
using System.Collections.Generic;
using PelveVio;

namespace HS_C_Packet
{
    #region PKT_C2HS_GET_PACKAGE_STATUS_INFO
    public class PKT_C2HS_GET_PACKAGE_STATUS_INFO
    {
        /// <summary>
        /// The task id is the whole request body.
        /// </summary>
        public uint m_taskId;

        public PKT_C2HS_GET_PACKAGE_STATUS_INFO()
        {
        }

        public PKT_C2HS_GET_PACKAGE_STATUS_INFO(ref uint taskId)
        {
            m_taskId = taskId;
        }

        public PKT_C2HS_GET_PACKAGE_STATUS_INFO(ref PacketReader reader) : this()
        {
            reader.Read(out m_taskId);
        }

        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(m_taskId);
        }
    }
    #endregion

    #region PKT_HS2C_PACKAGE_STATUS_INFO
    public class PKT_HS2C_PACKAGE_STATUS_INFO
    {
        /// <summary>
        /// Starts empty, so a default-built reply writes a count of zero.
        /// </summary>
        public List<TypeDefine.W2PackageInfo> m_growPackageInfos = new List<TypeDefine.W2PackageInfo>();

        public PKT_HS2C_PACKAGE_STATUS_INFO()
        {
        }

        /// <summary>
        /// The caller's list is kept by reference, not copied.
        /// </summary>
        public PKT_HS2C_PACKAGE_STATUS_INFO(ref List<TypeDefine.W2PackageInfo> growPackageInfos)
        {
            m_growPackageInfos = growPackageInfos;
        }

        public PKT_HS2C_PACKAGE_STATUS_INFO(ref PacketReader reader)
            : this()
        {
            // Replaces the list with an empty one before the entries are appended.
            m_growPackageInfos = new List<TypeDefine.W2PackageInfo>();

            UInt16 growPackageInfosSize = 0;
            // Example: a count of 3 makes three W2PackageInfo objects, each reading its own fields
            // from the same reader in sequence.
            reader.Read(out growPackageInfosSize);
            for (UInt16 i = 0; i < growPackageInfosSize; i++)
            {
                TypeDefine.W2PackageInfo growPackageInfo = new TypeDefine.W2PackageInfo();
                growPackageInfo.UnSerialize(ref reader);

                m_growPackageInfos.Add(growPackageInfo);
            }
        }

        public void Serialize( ref PacketWriter ar )
        {
            // The cast to UInt16 allows at most 65535 entries to be written, and this count is
            // what the reader loops on.
            UInt16 growPackageInfosSize = (UInt16)m_growPackageInfos.Count;
            ar.Write(growPackageInfosSize);
            
            for (UInt16 i = 0; i < growPackageInfosSize; i++)
            {
                TypeDefine.W2PackageInfo growPackageInfo = m_growPackageInfos[(int)i];
                growPackageInfo.Serialize(ref ar);
            }
        }
    }
    #endregion

    #region PKT_HS2C_GET_PACKAGE_STATUS_INFO
    public class PKT_HS2C_GET_PACKAGE_STATUS_INFO
    {
        /// <summary>
        /// Named ID here, while other packet classes in these files use Id for the same kind of
        /// constant.
        /// </summary>
        public const ushort ID = (ushort)HS_C_Protocol.HS2C_GET_PACKAGE_STATUS_INFO;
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

        public PKT_HS2C_GET_PACKAGE_STATUS_INFO()
        {
        }

        public PKT_HS2C_GET_PACKAGE_STATUS_INFO(ref byte result)
        {
            m_result = result;
        }

        public PKT_HS2C_GET_PACKAGE_STATUS_INFO(ref PacketReader reader)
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

    #region PKT_HS2C_ACTIVE_PACKAGE
    public class PKT_HS2C_ACTIVE_PACKAGE
    {
        /// <summary>
        /// The 64-bit package id is the whole body and defaults to 0 in a default-built packet.
        /// </summary>
        public UInt64 m_packageID = 0;

        public PKT_HS2C_ACTIVE_PACKAGE()
        {
        }

        public PKT_HS2C_ACTIVE_PACKAGE(ref UInt64 packageID)
        {
            m_packageID = packageID;
        }

        public PKT_HS2C_ACTIVE_PACKAGE(ref PacketReader reader) : this()
        {
            reader.Read(out m_packageID);
        }

        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(m_packageID);
        }

    }
    #endregion

    #region PKT_C2HS_REWARD_PACKAGE
    public class PKT_C2HS_REWARD_PACKAGE
    {
        public uint m_taskId;
        public UInt64 m_packageId; // 구입한 패키지 아이디
        public Int32 m_packageIndex; // 패키지 엑셀 인덱스
        /// <summary>
        /// The reward index is the last field written, after the two package fields.
        /// </summary>
        public Int32 m_rewardIndex; 

        public PKT_C2HS_REWARD_PACKAGE()
        {
        }

        public PKT_C2HS_REWARD_PACKAGE(ref uint taskId, ref UInt64 packageId, ref Int32 packageIndex, ref Int32 rewardIndex)
        {
            m_taskId = taskId;
            m_packageId = packageId;
            m_packageIndex = packageIndex;
            m_rewardIndex = rewardIndex;
        }

        public PKT_C2HS_REWARD_PACKAGE(ref PacketReader reader)
            : this()
        {
            // Reads task id, package id, package index and reward index, matching the order
            // Serialize writes them.
            reader.Read(out m_taskId);
            reader.Read(out m_packageId);
            reader.Read(out m_packageIndex);
            reader.Read(out m_rewardIndex);
        }

        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(m_taskId);
            ar.Write(m_packageId);
            ar.Write(m_packageIndex);
            ar.Write(m_rewardIndex);
        }
    }
    #endregion

    #region PKT_HS2C_REWARD_PACKAGE
    public class PKT_HS2C_REWARD_PACKAGE
    {
        /// <summary>
        /// Unlike the other Result enums in these files, 1 here is UNKNOWN_PACKAGE. The rest
        /// follow: DUPULICATE_PACKET 2, INVALID_RECV_INDEX 3, INVALID_CONDITION_DAY 4,
        /// CHECK_YOUR_INVENTORY 5.
        /// </summary>
        public enum Result : byte
        {
            SUCCESS = 0,
            UNKNOWN_PACKAGE,
            DUPULICATE_PACKET,
            INVALID_RECV_INDEX,
            INVALID_CONDITION_DAY,
            CHECK_YOUR_INVENTORY,
        };
        /// <summary>
        /// This single result byte is the whole reply body.
        /// </summary>
        public byte m_result;

        public PKT_HS2C_REWARD_PACKAGE()
        {
        }

        public PKT_HS2C_REWARD_PACKAGE(ref byte result)
        {
            m_result = result;
        }

        public PKT_HS2C_REWARD_PACKAGE(ref PacketReader reader)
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
