using System;
using PelveVio;

namespace TypeDefine {
/// <summary>
/// One mercenary shop entry: shop index, mercenary unit index and price. The client reads none of it.
/// </summary>
public class W2SellingMercenary
{
    public UInt32 m_idx = 0;
    public UInt32 m_unitIndex = 0;
    public Byte m_priceType = 0;
    public Int32 m_price = 0;

    public virtual void Serialize(ref PacketWriter ar)
    {
        ar.Write(m_idx);
        ar.Write(m_unitIndex);
        ar.Write(m_priceType);
        ar.Write(m_price);
    }

    public virtual void UnSerialize(ref PacketReader reader)
    {
        reader.Read(out m_idx);
        reader.Read(out m_unitIndex);
        reader.Read(out m_priceType);
        reader.Read(out m_price);
    }
}
}
