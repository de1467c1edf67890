/*
 * Sends new guild description text and relays the server's answer. The constructor keeps the text
 * and calls Next on the manager. Start checks its argument against StartCode, runs base.Start and
 * sends Id with the text. Execute returns ER_Progress until 11027 arrives, then parses the reply
 * and passes it on.
 */
namespace PelveVio
{
    public class UpdateGuildDescriptionTask : TransactionTask
    {
        private string m_description;

        public UpdateGuildDescriptionTask(string description)
                : base(6000)
        {
            m_description = description;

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
            // The description is sent as stored; null, empty or overlong text is not checked here,
            // so any limit is left to the packet type.
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send(new HS_C_Packet.SND_C2HS_GUILD_UPDATE_DESCRIPTION(Id, m_description));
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
                case 11027:
                {
                    var pkt = new HS_C_Packet.PKT_HS2C_GUILD_UPDATE_DESCRIPTION(ref reader);
                    return HANDLE_HS2C_GUILD_UPDATE_DESCRIPTION(ref pkt);
                }
                default:
                    return ETransactionResult.ER_Progress;
            }
        }

        public ETransactionResult HANDLE_HS2C_GUILD_UPDATE_DESCRIPTION(ref HS_C_Packet.PKT_HS2C_GUILD_UPDATE_DESCRIPTION pkt)
        {
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_GUILD_UPDATE_DESCRIPTION(ref pkt);

            return ETransactionResult.ER_Done;
        }
    }
}
