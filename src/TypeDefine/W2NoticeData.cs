using System;
using PelveVio;

namespace TypeDefine {
/// <summary>
/// One notice: index, then text. A notice with a known index replaces the old text.
/// </summary>
public class W2NoticeData
{
    public Int32 m_idx = 0;
    public String m_notice = null;

    public virtual void Serialize(ref PacketWriter ar)
    {
        ar.Write(m_idx);
        ar.Write(m_notice);
    }

    public virtual void UnSerialize(ref PacketReader reader)
    {
        reader.Read(out m_idx);
        reader.Read(out m_notice);
    }
}
}
