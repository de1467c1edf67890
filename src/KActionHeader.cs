/*
 * Index-and-path pair, held by KActionData in its int-keyed m_headers dictionary.
 */
using UnityEngine;

public class KActionHeader 
{
	public int			m_index;
	public string		m_path;
}
