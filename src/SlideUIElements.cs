/*
 * Slides groups of objects between a visible and a hidden position. ShowElements(true) tweens each
 * listed object over 0.5 seconds to its visible position, and false tweens it to its hidden one.
 * Entries in m_Tweens move Align padding through TweenAlignMove, and entries in m_UITweens move a
 * MoveBanner offset through TweenMoveBanner. Entries with no component set are skipped.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class TweenElement
{
    public GameObject m_Component;
    public Vector2 m_VisiblePosition;
    public Vector2 m_HiddenPosition;
}

[System.Serializable]
public class UITweenElement
{
    public GameObject m_Component;
    public Vector2 m_VisiblePosition;
    public Vector2 m_HiddenPosition;
}

public class SlideUIElements : MonoBehaviour
{

    public List<TweenElement> m_Tweens = new List<TweenElement>();
    public List<UITweenElement> m_UITweens = new List<UITweenElement>();

    public void ShowElements(bool value)
    {
        for (int i = 0; i < m_Tweens.Count; i++)
        {
            if (m_Tweens[i].m_Component)
            {              
                TweenAlignMove.Begin(m_Tweens[i].m_Component, 0.5f, value ? m_Tweens[i].m_VisiblePosition : m_Tweens[i].m_HiddenPosition);
            }
        }
        for (int i = 0; i < m_UITweens.Count; i++)
        {
            if (m_UITweens[i].m_Component)
            {
                TweenMoveBanner.Begin(m_UITweens[i].m_Component, 0.5f, value ? m_UITweens[i].m_VisiblePosition :  m_UITweens[i].m_HiddenPosition);
            }
        }
    }
}
