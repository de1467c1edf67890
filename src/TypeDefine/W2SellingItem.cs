/*
 * Carries one shop slot across a packet. Serialize writes its nine fields in declaration order,
 * and UnSerialize reads them back into the same fields in that same order, with no checks. Adding,
 * removing or reordering a field has to be done in both methods and on the other end alike.
 */
using System;
using PelveVio;

namespace TypeDefine {
/// <summary>
/// One item shop or mileage shop slot: shop index, item and bonus, buy count and price.
/// </summary>
public class W2SellingItem
{
    public UInt32 m_idx = 0;
    public UInt32 m_itemIndex = 0;
    public Int32 m_itemCount = 0;
    public UInt32 m_bonusIndex = 0;
    public Int32 m_bonusCount = 0;
    public Int32 m_packIdx = 0;
    public Int32 m_buyCnt = 0;
    /// <summary>
    /// Changing a field's type selects another Write and Read overload, so the packet layout shifts
    /// with it.
    /// </summary>
    public Byte m_priceType = 0;
    public Int32 m_price = 0;

    public virtual void Serialize(ref PacketWriter ar)
    {
        ar.Write(m_idx);
        ar.Write(m_itemIndex);
        ar.Write(m_itemCount);
        ar.Write(m_bonusIndex);
        ar.Write(m_bonusCount);
        ar.Write(m_packIdx);
        ar.Write(m_buyCnt);
        ar.Write(m_priceType);
        ar.Write(m_price);
    }

    public virtual void UnSerialize(ref PacketReader reader)
    {
        reader.Read(out m_idx);
        reader.Read(out m_itemIndex);
        reader.Read(out m_itemCount);
        reader.Read(out m_bonusIndex);
        reader.Read(out m_bonusCount);
        reader.Read(out m_packIdx);
        reader.Read(out m_buyCnt);
        reader.Read(out m_priceType);
        reader.Read(out m_price);
    }
}
}
