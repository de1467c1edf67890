// Stand-in game server: reads the server's own data (ServerData.txt beside the program: coupons, events and their days, notices, new features, guest records, the newcomer gift, the season length) at its start.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using TypeDefine;

namespace Server
{
	public partial class ServerState
	{
		/// <summary>
		/// The file of the server's own data, beside the program.
		/// </summary>
		public const string								DataFileName = "ServerData.txt";

		/// <summary>
		/// What the newcomer reward (C2HS_REWARD_NEWVI_USER) mails.
		/// </summary>
		public List<W2SimpleItem>						m_newcomerGift = new List<W2SimpleItem>();

		/// <summary>
		/// Reads the records of the data file at path (format in the file's comments); a missing
		/// file leaves everything empty.
		/// </summary>
		public void LoadData(string path)
		{
			if (!File.Exists(path))
			{
				return;
			}
			foreach (string line in File.ReadAllLines(path))
			{
				if (line.Length == 0 || line[0] == '#')
				{
					continue;
				}
				string[] f = line.Split('\t');
				switch (f[0])
				{
				case "coupon":
					AddCoupon(f[1], uint.Parse(f[2]), int.Parse(f[3]), f[4] == "one");
					break;
				case "event":
					EventInfo info = new EventInfo();
					info.m_eventId = ulong.Parse(f[1]);
					info.m_eventTitle = f[2];
					info.m_beginTime = f[3];
					info.m_endTime = f[4];
					info.m_isEnable = 1;
					m_events.Add(info);
					break;
				case "eventday":
					W2EventItem day = new W2EventItem();
					day.m_eventId = ulong.Parse(f[1]);
					day.m_dayIndex = int.Parse(f[2]);
					day.m_item = DataItem(f[3], f[4]);
					m_eventItems.Add(day);
					break;
				case "notice":
					W2NoticeData notice = new W2NoticeData();
					notice.m_idx = int.Parse(f[1]);
					notice.m_notice = f[2];
					m_notices.Add(notice);
					break;
				case "feature":
					KNoticeInfoManager.NewFeature feature = new KNoticeInfoManager.NewFeature();
					feature.m_title = f[1];
					feature.m_contents = f[2];
					m_newFeatures.Add(feature);
					break;
				case "guest":
					m_guestDevices.Add(f[1]);
					GetOrCreateAccount(f[1]);
					break;
				case "newcomer":
					m_newcomerGift.Add(DataItem(f[1], f[2]));
					break;
				case "season":
					m_seasonLength = TimeSpan.FromMinutes(double.Parse(f[1], CultureInfo.InvariantCulture));
					break;
				default:
					throw new InvalidDataException(DataFileName + ": unknown record " + f[0]);
				}
			}
		}

		private static W2SimpleItem DataItem(string index, string count)
		{
			W2SimpleItem item = new W2SimpleItem();
			item.m_itemIndex = uint.Parse(index, CultureInfo.InvariantCulture);
			item.m_itemCount = int.Parse(count, CultureInfo.InvariantCulture);
			ServerItemRow row = ServerTables.FindItem(item.m_itemIndex);
			item.m_itemType = (ushort)row.m_type;
			item.m_itemClass = (ushort)row.m_class;
			return item;
		}
	}
}
