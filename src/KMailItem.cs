/*
 * Fills one mail row from a KMail. Init binds named child widgets, hides the four item slots and
 * writes the sender and title. It then shows an icon, border and count for each of the first four
 * items. Clicking the button asks the server to receive that mail.
 */
using UnityEngine;

public class KMailItem : MonoBehaviour
{
	KMail m_mail;
	UILabel m_labSender;
	UILabel m_title;
	UIButton m_button;

	GameObject[] m_goItems = new GameObject[4];

	public void Init (KMail mail)
	{
		m_mail = mail;

		// Child objects must be named sender, title and btn, with item slots named 1 to 4.
		m_labSender = KUtil.FindComponentByName<UILabel> (gameObject, "sender");
		m_title = KUtil.FindComponentByName<UILabel> (gameObject, "title");
		m_button = KUtil.FindComponentByName<UIButton> (gameObject, "btn");
		UIEventListener.Get (m_button.gameObject).onClick = OnClickButton;

		for (int i = 0; i < 4; i++) {
			m_goItems [i] = KUtil.FindGameObjectByName (gameObject, KString.Format ("{0}", i + 1), true);
			m_goItems [i].SetActive (false);
		}

		// UI text 166 is placed before the sender name.
		m_labSender.text = KString.Format ("{1} {0}", mail.m_mailInfo.m_sender, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText (166));

		// A positive title index selects a server text; 0 falls back to the title sent with the
		// mail.
		if (mail.m_mailInfo.m_titleIndex > 0) {
			m_title.text = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetServerText ((int)mail.m_mailInfo.m_titleIndex);
		} else {
			m_title.text = mail.m_mailInfo.m_mailTitle;
		}

		// Rows have only four slots, so items beyond the length of m_goItems are not shown.
		for (int i = 0; i < mail.m_items.Count && i < m_goItems.Length; i++) {
			TypeDefine.W2SimpleItem data = mail.m_items [i];

			m_goItems [i].SetActive (true);

			UITexture itemTexture = KUtil.FindComponentByName<UITexture> (m_goItems [i], "img");
			UILabel labCount = KUtil.FindComponentByName<UILabel> (m_goItems [i], "count");

			// Index 0 means a generic drop item, looked up by item type rather than as a specific
			// item.
			if (0 == data.m_itemIndex) {
				KDropItemData dropItem = KMonoSingletonGeneratable<KDataManager>.Instance.GetDropItemDataByType ((eITEM_TYPE)data.m_itemType);
				itemTexture.mainTexture = Resources.Load (KString.Format ("texture/icon/{0}", dropItem.m_imageName)) as Texture;
			} else {
				KItemData itemData = KMonoSingletonGeneratable<KDataManager>.Instance.GetItemData ((int)data.m_itemIndex);
				itemTexture.mainTexture = Resources.Load (KString.Format ("texture/icon/{0}", itemData.m_image)) as Texture;
			}

			eITEM_CLASS itemClass = (eITEM_CLASS)data.m_itemClass;
			UISprite border = m_goItems [i].GetComponent<UISprite> ();
			string spriteNameOn, spriteNameDn;
			KItem.GetSpriteNameByClass (itemClass, out spriteNameOn,  out spriteNameDn);
			// Only the second sprite name from GetSpriteNameByClass is used for the slot border.
			border.spriteName = spriteNameDn;

			labCount.text = data.m_itemCount.ToString ();
		}

		InitGlobal ();
	}

	void InitGlobal ()
	{
		// Only the Korean language gets a font size of 18 on the button text.
		if (KMonoSingletonGeneratable<KLanguageManager>.Instance.CurrentLangIndex == (int)eSERVER_LANGUAGE_TYPE.KOR) {
			UILabel text = KUtil.FindComponentByName<UILabel> (m_button.gameObject, "text");
			text.fontSize = 18;
		}
	}

	void OnClickButton (GameObject go)
	{
		KMonoSingletonGeneratable<KNetwork>.Instance.REQ_RECEIVE_MAIL (m_mail.m_mailInfo.m_mailId);
		KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx ("kfx_menu_click_0001");
	}
}
