// Stand-in game server: host handler for CHECK_BILL: grants a store purchase only when the stand-in store really made it (its signature) for a bill this account was given.
using System;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using HS_C_Packet;
using PelveVio;

namespace Server
{
	public partial class HostSession
	{
		/// <summary>
		/// The stand-in store's public key (X.509 SubjectPublicKeyInfo, base64), as a game
		/// server holds the store's key: purchase data is trusted only under a valid signature.
		/// </summary>
		private const string StorePublicKey = "MIGfMA0GCSqGSIb3DQEBAQUAA4GNADCBiQKBgQDMrMtxKDMsCuTZnU42/FvfB7AbxDYGIf32rY72dFhoLAxjwjAu27ENUzaQMXUOZKhGaxs2eMZtuyaBxyCRSY7uvQZ/969E2JuuvE7EmE7TqjnjxTXp1KzxSmRHl9k1cgolNE7gKnupHhEybRGwtgkr0+7DCdmbe3cfORT9sfWbZwIDAQAB";

		/// <summary>
		/// True when signature (base64) is the store's SHA1withRSA signature of data.
		/// </summary>
		public static bool IsStoreSigned(string data, string signature)
		{
			if (string.IsNullOrEmpty(data) || string.IsNullOrEmpty(signature))
			{
				return false;
			}
			try
			{
				using (RSA rsa = RSA.Create())
				{
					rsa.ImportSubjectPublicKeyInfo(Convert.FromBase64String(StorePublicKey), out _);
					return rsa.VerifyData(Encoding.UTF8.GetBytes(data), Convert.FromBase64String(signature), HashAlgorithmName.SHA1, RSASignaturePadding.Pkcs1);
				}
			}
			catch (FormatException)
			{
				return false;
			}
		}

		/// <summary>
		/// Checks a store purchase: the signature must be the store's, the purchase made
		/// (purchaseState 0) for a bill of this account (developerPayload = its transaction id)
		/// with the bill's product (plus the client's "_g") and shop index. Then the goods are
		/// granted (SHOP and the game speed package: mailed; SHOPPACKAGE: the package activated;
		/// a package's bonus: mailed), once per order id; a granted order answers ALREADY_CONSUM. Anything else: UNKNOWN_ERROR,
		/// nothing granted.
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_CHECK_BILL)]
		private void OnCheckBill(ref PacketReader reader)
		{
			PKT_C2HS_CHECK_BILL pkt = new PKT_C2HS_CHECK_BILL(ref reader);
			byte result = (byte)PKT_HS2C_CHECK_BILL.Result.UNKNOWN_ERROR;
			string productId = "";
			string orderId = "";
			if (IsStoreSigned(pkt.m_purchaseData, pkt.m_signature))
			{
				ulong transactionId = 0;
				int state = -1;
				try
				{
					using (JsonDocument json = JsonDocument.Parse(pkt.m_purchaseData))
					{
						JsonElement root = json.RootElement;
						orderId = root.GetProperty("orderId").GetString();
						productId = root.GetProperty("productId").GetString();
						state = root.GetProperty("purchaseState").GetInt32();
						ulong.TryParse(root.GetProperty("developerPayload").GetString(), out transactionId);
					}
				}
				catch (Exception e) when (e is JsonException || e is InvalidOperationException || e is System.Collections.Generic.KeyNotFoundException)
				{
					state = -1;
				}

				ShopBill bill;
				if (state == 0 && m_account.m_grantedOrders.Contains(orderId))
				{
					result = (byte)PKT_HS2C_CHECK_BILL.Result.ALREADY_CONSUM;
				}
				else if (state == 0 && m_account.m_bills.TryGetValue(transactionId, out bill)
					&& productId == bill.m_productId + "_g" && pkt.m_shopIdx == bill.m_index)
				{
					ServerTable table = ServerTables.Get(bill.m_table);
					string[] row = table.FindRow(bill.m_index);
					if (bill.m_table == "SHOPPACKAGE")
					{
						bool soldAsItem = bill.m_index == GameSpeedPackageIndex;
						if (!soldAsItem)
						{
							ActivatePackage(bill.m_index);
						}
						m_account.MailPackageItem(table, row, soldAsItem);
						m_account.m_info.m_vPoint += table.GetInt(row, "m_price");
					}
					else
					{
						m_account.MailShopGoods(table, row);
						m_account.m_info.m_vPoint += table.GetInt(row, "m_priceCount");
					}
					m_account.m_bills.Remove(transactionId);
					m_account.m_grantedOrders.Add(orderId);
					result = (byte)PKT_HS2C_CHECK_BILL.Result.SUCCESS;
				}
			}
			m_server.Trace("host: CHECK_BILL " + (PKT_HS2C_CHECK_BILL.Result)result + " " + orderId);
			// The client's packet writer takes no empty string.
			productId = string.IsNullOrEmpty(productId) ? "none" : productId;
			orderId = string.IsNullOrEmpty(orderId) ? "none" : orderId;
			Reply(pkt.m_taskId, HS_C_Protocol.HS2C_CHECK_BILL, new PKT_HS2C_CHECK_BILL(ref result, ref productId, ref orderId).Serialize);
		}
	}
}
