/*
 * Shows a paged help dialog. SetHelpData or SetHelpDataItemByIndex takes a list of help entries,
 * sets the title from the first entry and draws page 1. The left and right buttons step a
 * one-based page counter that wraps at both ends. Each redraw loads the page image from Resources
 * and the description for the current language. The flag set by whichever setter ran last decides
 * which redraw routine the buttons call.
 */
using System.Collections.Generic;
using UnityEngine;

public class KHelpWindow : KWindow
{
	UITexture	m_texHelpImg;
	UILabel		m_labDescriptio;
	UILabel		m_labTitle;
	UILabel		m_labPage;

	List<KHelpData>		m_helpDatas;

	/// <summary>
	/// One-based page number. Entries are read at m_page-1, so it must stay within
	/// 1..m_helpDatas.Count.
	/// </summary>
	int			m_page = 0;

	bool		m_bUseItemindex = false;
	string		m_itemName = null;

	public override bool Init ()
	{
		base.Init ();

		m_texHelpImg = KUtil.FindComponentByName< UITexture >( gameObject, "help_img" );
		m_labDescriptio = KUtil.FindComponentByName< UILabel >( gameObject, "description" );
		m_labTitle = KUtil.FindComponentByName< UILabel >( gameObject, "title" );
		m_labPage = KUtil.FindComponentByName< UILabel >( gameObject, "labPage" );

		GameObject go = KUtil.FindGameObjectByName( gameObject, "btn_left", true );
		UIEventListener.Get( go ).onClick += OnClickLeft;

		go = KUtil.FindGameObjectByName( gameObject, "btn_right" , true );
		UIEventListener.Get( go ).onClick += OnClickRight;

		m_bUseItemindex = false;
		m_itemName		= null;
		return true;
	}

	public override void Close ()
	{
		base.Close();

		KMonoSingleton<KApp>.Instance.Execute();
	}

	public void SetHelpData( List<KHelpData> data )
	{
		// The list must hold at least one entry, because index 0 is read at once. The title comes
		// only from this first entry and is also written back into it; paging never changes it.
		m_page = 1;

		m_helpDatas = data;

		KHelpData help = m_helpDatas[ m_page-1 ];

		help.m_title = KMonoSingletonGeneratable< KLanguageManager >.Instance.GetUiText( help.m_langIdx );
		m_labTitle.text = help.m_title;

		m_labPage.text = KString.Format("{0} / {1}", m_page, m_helpDatas.Count );
		UpdatePage();
	}

	public void	SetHelpDataItemByIndex( List< KHelpData >  data , string a_itemName  )
	{
		m_bUseItemindex = true;
		m_itemName		= a_itemName;
		m_page = 1;

		m_helpDatas = data;

		KHelpData help = m_helpDatas[ m_page-1 ];

		help.m_title = KMonoSingletonGeneratable< KLanguageManager >.Instance.GetUiText( help.m_langIdx );
		m_labTitle.text = help.m_title;

		m_labPage.text = KString.Format("{0} / {1}", m_page, m_helpDatas.Count );
		UpdatePageByItemIndex( m_itemName );
	}

	void UpdatePageByItemIndex( string a_itemName )
	{
		KHelpData help = m_helpDatas[ m_page-1 ];
		m_labPage.text = KString.Format("{0} / {1}", m_page, m_helpDatas.Count );



		m_texHelpImg.mainTexture = Resources.Load( KString.Format( "texture/help/{0}", help.m_imageName ) ) as Texture;

		int currLang = KMonoSingletonGeneratable< KLanguageManager >.Instance.CurrentLangIndex;

		string description = null;
		// If the current language has no description, the label keeps whatever text it showed
		// before.
		if( help.m_descriptions.TryGetValue( currLang, out description ) )
		{
			m_labDescriptio.text = description;
		}
	}

	void UpdatePage()
	{
		KHelpData help = m_helpDatas[ m_page-1 ];

		m_labPage.text = KString.Format("{0} / {1}", m_page, m_helpDatas.Count );

		m_texHelpImg.mainTexture = Resources.Load( KString.Format( "texture/help/{0}", help.m_imageName ) ) as Texture;

		int currLang = KMonoSingletonGeneratable< KLanguageManager >.Instance.CurrentLangIndex;

		string description = null;
		if( help.m_descriptions.TryGetValue( currLang, out description ) )
		{
			m_labDescriptio.text = KString.Format( "{0}", description );
		}
	}

	void OnClickLeft( GameObject go )
	{
		m_page--;

		// Wraps backward: with 3 entries, pressing left on page 1 goes to page 3.
		if( m_page < 1 )
			m_page = m_helpDatas.Count;

		// Redraws with the routine that matches the setter last used.
		if( true == m_bUseItemindex )
		{
			UpdatePageByItemIndex( m_itemName );
		}
		else
		{
			UpdatePage();	
		}

		KMonoSingletonGeneratable< KSoundManager >.Instance.PlaySoundFx( "kfx_menu_click_0001" );
	}

	void OnClickRight( GameObject go )
	{
		m_page++;

		// Wraps forward: with 3 entries, pressing right on page 3 goes back to page 1.
		if( m_page > m_helpDatas.Count )
			m_page = 1;

		if( true == m_bUseItemindex )
		{
			UpdatePageByItemIndex( m_itemName );
		}
		else
		{
			UpdatePage();	
		}

	

		KMonoSingletonGeneratable< KSoundManager >.Instance.PlaySoundFx( "kfx_menu_click_0001" );
	}
}
