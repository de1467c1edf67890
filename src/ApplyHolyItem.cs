/*
 * Sends one request carrying an item id and waits for the matching reply. The constructor stores
 * the id and calls Next on the task manager. Start sends the request only when its argument equals
 * the manager's StartCode. Execute then skips every other protocol until 10501 arrives, parses
 * that reply, passes it to m_hostNet and returns ER_Done.
 */
using PelveVio;

public class ApplyHolyItem : TransactionTask
{
    private ulong m_itemId;
    public ApplyHolyItem(ulong itemId) : base(6000)
    {
        m_itemId = itemId;
        // GetType().Name gives the runtime class name, here "ApplyHolyItem", so a subclass would
        // register under its own name.
        SetName(GetType().Name);
        Singleton<TransactionTaskManager>.Instance.Next();
    }

    public override void Start(int DoNotCallThisFunction)
    {
        if (Singleton<TransactionTaskManager>.Instance.StartCode != DoNotCallThisFunction)
        {
            return;
        }
        base.Start(DoNotCallThisFunction);
        KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send(new HS_C_Packet.SND_C2HS_APLLY_ITEM_BOOK(Id, m_itemId));
    }

    public override void Success()
    {
        base.Success();
    }

    public override void Error()
    {
    }

    public override ETransactionResult Execute(ushort protocol, ref PacketReader reader)
    {
        switch (protocol)
        {
            case 10501:
                {
                    var pkt = new HS_C_Packet.PKT_HS2C_APLLY_ITEM_BOOK(ref reader);
                    return HANDLE_HS2C_APLLY_ITEM_BOOK(ref pkt);
                }
            default:
                return ETransactionResult.ER_Progress;
        }
    }

    public ETransactionResult HANDLE_HS2C_APLLY_ITEM_BOOK(ref HS_C_Packet.PKT_HS2C_APLLY_ITEM_BOOK pkt)
    {
        KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_APLLY_ITEM_BOOK(ref pkt);

        return ETransactionResult.ER_Done;
    }
}
