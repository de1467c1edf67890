/*
 * Requests a new guild under the name given to the constructor. Start checks its argument against
 * the manager's StartCode, runs the base start, then sends the task Id with m_guildName. Execute
 * returns ER_Progress for any other protocol. On 11008 it parses the reply, passes it to m_hostNet
 * and returns ER_Done.
 */
namespace PelveVio
{
    public class CreateGuildTask : TransactionTask
    {
        private string m_guildName;

        public CreateGuildTask(string guildName)
                : base(6000)
        {
            m_guildName = guildName;

            SetName(this.GetType().Name);
            Singleton<TransactionTaskManager>.Instance.Next();
        }

        public override void Start(int DoNotCallThisFunction)
        {
            // A mismatched code returns before base.Start, so nothing is sent and the base start
            // logic never runs.
            if (Singleton<TransactionTaskManager>.Instance.StartCode != DoNotCallThisFunction)
            {
                return;
            }

            base.Start(DoNotCallThisFunction);
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send(new HS_C_Packet.SND_C2HS_GUILD_CREATE_GUILD(Id, m_guildName));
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
                case 11008:
                {
                    var pkt = new HS_C_Packet.PKT_HS2C_GUILD_CREATE_GUILD(ref reader);
                    return HANDLE_HS2C_GUILD_CREATE_GUILD(ref pkt);
                }
                default:
                    return ETransactionResult.ER_Progress;
            }
        }

        public ETransactionResult HANDLE_HS2C_GUILD_CREATE_GUILD(ref HS_C_Packet.PKT_HS2C_GUILD_CREATE_GUILD pkt)
        {
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_GUILD_CREATE_GUILD(ref pkt);

            return ETransactionResult.ER_Done;
        }
    }
}
