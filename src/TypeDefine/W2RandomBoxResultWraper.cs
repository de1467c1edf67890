using System;
using PelveVio;

namespace TypeDefine {
/// <summary>
/// One opened random box: the box item id, then the item it gave.
/// </summary>
public class W2RandomBoxResultWraper
{
    public UInt64 m_boxId = 0;
    public W2SimpleItem m_item = new W2SimpleItem();

    public virtual void Serialize(ref PacketWriter ar)
    {
        ar.Write(m_boxId);
        m_item.Serialize(ref ar);
    }

    public virtual void UnSerialize(ref PacketReader reader)
    {
        reader.Read(out m_boxId);
        m_item.UnSerialize(ref reader);
    }
}
}
