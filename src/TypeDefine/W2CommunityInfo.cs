/*
 * Holds a community number with its user count, streamed in that order with the count as a UInt16.
 */
using System;
using PelveVio;

//****************************************************
// Generation Date : 2017-04-05
//****************************************************
namespace TypeDefine {
public class W2CommunityInfo
{
    public UInt64 m_communityNumber = 0;
    /// <summary>
    /// A UInt16, so the count ranges from 0 to 65535.
    /// </summary>
    public UInt16 m_userCount = 0;

    public virtual void Serialize(ref PacketWriter ar)
    {
        ar.Write(m_communityNumber);
        ar.Write(m_userCount);
    }

    public virtual void UnSerialize(ref PacketReader reader)
    {
        reader.Read(out m_communityNumber);
        reader.Read(out m_userCount);
    }
}
}
