/*
 * Links a collection book index to an item id. The book index is streamed first, then the UInt64
 * item id.
 */
using System;
using PelveVio;

//****************************************************
// Generation Date : 2017-02-18
//****************************************************
namespace TypeDefine {
public class W2CollectedItemBookInfo
{
    public Int32 m_bookIndex = 0;
    public UInt64 m_itemID = 0;

    public virtual void Serialize(ref PacketWriter ar)
    {
        ar.Write(m_bookIndex);
        ar.Write(m_itemID);
    }

    public virtual void UnSerialize(ref PacketReader reader)
    {
        reader.Read(out m_bookIndex);
        reader.Read(out m_itemID);
    }
}
}
