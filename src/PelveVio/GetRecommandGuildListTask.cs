/*
 * Requests a guild recommendation list and waits for an end marker. The constructor names the task
 * and calls Next on the manager. Start sends only the task Id, once its argument matches
 * StartCode. Execute returns ER_Progress for every protocol except 11021.
 */
namespace PelveVio
{
    public class GetRecommandGuildListTask : TransactionTask
    {
        public GetRecommandGuildListTask()
                : base(6000)
        {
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
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send(new HS_C_Packet.SND_C2HS_GUILD_RECOMMAND_LIST(Id));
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
                case 11021:
                    // Nothing is parsed from the reader for 11021; the handler takes no packet,
                    // signals m_hostNet and returns ER_Done.
                    return HANDLE_HS2C_GUILD_RECOMMAND_LIST_END();
                default:
                    return ETransactionResult.ER_Progress;
            }
        }

        public ETransactionResult HANDLE_HS2C_GUILD_RECOMMAND_LIST_END()
        {
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_GUILD_RECOMMAND_LIST_END();

            return ETransactionResult.ER_Done;
        }
    }
}
