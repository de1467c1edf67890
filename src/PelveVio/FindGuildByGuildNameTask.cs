/*
 * Looks up guilds by a name string and relays the result. The constructor stores the name and
 * calls Next on the manager. Start sends the task Id with the name, but only after its argument
 * matches StartCode and base.Start has run. Execute answers ER_Progress to other protocols and, on
 * 11023, parses the reply, forwards it to m_hostNet and returns ER_Done.
 */
namespace PelveVio
{
    public class FindGuildByGuildNameTask : TransactionTask
    {
        private string m_guildName;

        public FindGuildByGuildNameTask(string guildName)
                : base(6000)
        {
            m_guildName = guildName;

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
            // m_guildName goes in as stored; a null or empty name is not checked here and reaches
            // the packet constructor unchanged.
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send(new HS_C_Packet.SND_C2HS_GUILD_FIND_GUILD_BY_GUILDNAME(Id, m_guildName));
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
                case 11023:
                {
                    var pkt = new HS_C_Packet.PKT_HS2C_GUILD_FIND_GUILD_BY_GUILDNAME(ref reader);
                    return HANDLE_HS2C_GUILD_FIND_GUILD_BY_GUILDNAME(ref pkt);
                }
                default:
                    return ETransactionResult.ER_Progress;
            }
        }

        public ETransactionResult HANDLE_HS2C_GUILD_FIND_GUILD_BY_GUILDNAME(ref HS_C_Packet.PKT_HS2C_GUILD_FIND_GUILD_BY_GUILDNAME pkt)
        {
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_GUILD_FIND_GUILD_BY_GUILDNAME(ref pkt);

            return ETransactionResult.ER_Done;
        }
    }
}
