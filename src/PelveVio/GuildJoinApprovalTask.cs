/*
 * Sends a guild join approval for one hero id and relays the server's answer. The constructor
 * stores the id and calls Next on the manager. Start runs base.Start and sends Id with the hero
 * id, but only when its argument matches StartCode. Execute returns ER_Progress until 11012
 * arrives.
 */
namespace PelveVio
{
    public class GuildJoinApprovalTask : TransactionTask
    {
        private ulong m_heroId;

        public GuildJoinApprovalTask(ulong heroId)
                : base(6000)
        {
            m_heroId = heroId;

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
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send(new HS_C_Packet.SND_C2HS_GUILD_JOIN_APPROVAL(Id, m_heroId));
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
                case 11012:
                {
                    var pkt = new HS_C_Packet.PKT_HS2C_GUILD_JOIN_APPROVAL(ref reader);
                    // The 11012 reply is parsed from the reader, passed to m_hostNet, and ER_Done
                    // is returned from the handler.
                    return HANDLE_HS2C_GUILD_JOIN_APPROVAL(ref pkt);
                }
                default:
                    return ETransactionResult.ER_Progress;
            }
        }

        public ETransactionResult HANDLE_HS2C_GUILD_JOIN_APPROVAL(ref HS_C_Packet.PKT_HS2C_GUILD_JOIN_APPROVAL pkt)
        {
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_GUILD_JOIN_APPROVAL(ref pkt);

            return ETransactionResult.ER_Done;
        }
    }
}
