using System;
using PelveVio;

namespace TypeDefine {
/// <summary>
/// One PvP opponent: hero id, name, level, rank value and the revenge flag (1 = revenge).
/// </summary>
public class W2PvPMatchingUserInfo
{
    public UInt64 m_heroId = 0;
    public String m_name = null;
    public Int32 m_heroLevel = 0;
    public Int32 m_rankValue = 0;
    public Int32 m_revengeflag = 0;

    public virtual void Serialize(ref PacketWriter ar)
    {
        ar.Write(m_heroId);
        ar.Write(m_name);
        ar.Write(m_heroLevel);
        ar.Write(m_rankValue);
        ar.Write(m_revengeflag);
    }

    public virtual void UnSerialize(ref PacketReader reader)
    {
        reader.Read(out m_heroId);
        reader.Read(out m_name);
        reader.Read(out m_heroLevel);
        reader.Read(out m_rankValue);
        reader.Read(out m_revengeflag);
    }
}
}
