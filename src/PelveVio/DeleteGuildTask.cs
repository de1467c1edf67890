/*
 * Sends a guild-delete request that carries only the task Id, so the class keeps no fields of its
 * own. Start sends only when given the manager's StartCode, and only after base.Start. Execute
 * waits for reply 11018, parses it, forwards it to m_hostNet and returns ER_Done.
 */
namespace PelveVio
{
    public class DeleteGuildTask : TransactionTask
    {
        public DeleteGuildTask()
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
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send(new HS_C_Packet.SND_C2HS_GUILD_DELETE_GUILD(Id));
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
                case 11018:
                {
                    var pkt = new HS_C_Packet.PKT_HS2C_GUILD_DELETE_GUILD(ref reader);
                    return HANDLE_HS2C_GUILD_DELETE_GUILD(ref pkt);
                }
                default:
                    // Any protocol other than 11018 returns ER_Progress and leaves the reader
                    // unread, so the task stays in progress.
                    return ETransactionResult.ER_Progress;
            }
        }

        public ETransactionResult HANDLE_HS2C_GUILD_DELETE_GUILD(ref HS_C_Packet.PKT_HS2C_GUILD_DELETE_GUILD pkt)
        {
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_GUILD_DELETE_GUILD(ref pkt);

            return ETransactionResult.ER_Done;
        }
    }
}
