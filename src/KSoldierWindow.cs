/*
 * Window that adds nothing to KWindow's own setup; its Init always reports success.
 */
using UnityEngine;

public class KSoldierWindow : KWindow
{
    public KSoldierWindow()
    {
    }

    public override bool Init()
    {
        base.Init();
        return true;
    }
}
