/// <summary>
/// Holds the top bar's experience slider and its level, cash and gold labels. Init caches them.
/// Callers push updates through SetExp, UpdateCash and UpdateGold, which read the user's diamond
/// and gold values at the moment of the call.
/// </summary>
public class KNavigationWindow : KWindow
{
	UISlider	m_exp;
	UILabel		m_labLevel;
	UILabel		m_labCash;
	UILabel		m_labGold;
	
	
	public KNavigationWindow()
	{		
	}
	
	public override bool Init()
	{
		base.Init();
		m_exp = KUtil.FindComponentByName<UISlider>(gameObject, "my_exp");
		// The level label is looked up under the experience slider's object, not the window root.
		m_labLevel = KUtil.FindComponentByName<UILabel>(m_exp.gameObject, "my_level");		
		m_labCash = KUtil.FindComponentByName<UILabel>(gameObject, "cash_count");		
		m_labGold = KUtil.FindComponentByName<UILabel>(gameObject, "gold_count");

		return true;
	}
	public void SetExp(float value)
	{
		m_exp.value = value;
	}

	public void UpdateCash()
	{
		m_labCash.text = KMonoSingletonGeneratable<KMy>.Instance.User.m_diamond.ToString();
	}

	public void UpdateGold()
	{
		m_labGold.text = KMonoSingletonGeneratable<KMy>.Instance.User.m_gold.ToString();
	}
}
