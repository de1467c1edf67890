using System;
using PelveVio;

namespace TypeDefine {
/// <summary>
/// Current season state of the PvP or tower contents: points, then remaining tickets.
/// </summary>
public class W2SeasonContentsCurrSeasonInfo
{
    public Int64 m_point = 0;
    public Int32 m_ticketCount = 0;

    public virtual void Serialize(ref PacketWriter ar)
    {
        ar.Write(m_point);
        ar.Write(m_ticketCount);
    }

    public virtual void UnSerialize(ref PacketReader reader)
    {
        reader.Read(out m_point);
        reader.Read(out m_ticketCount);
    }
}
}
