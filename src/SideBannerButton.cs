/*
 * Shows one sign per loaded banner, stacked vertically under this object. Update waits for
 * SideBanner.m_IsCreated, builds the signs once and then disables itself. The collider and
 * background are then sized to the number of signs.
 */
using System.Collections.Generic;
using UnityEngine;

public class SideBannerButton : MonoBehaviour {
    public SideBanner m_Banner;
    public GameObject m_SignReference;
    private List<GameObject> m_Signs = new List<GameObject>();

    private void Update()
    {
        // Update only polls. Once the signs are built, the component turns itself off so they are
        // never built twice.
        if(m_Banner.m_IsCreated)
        {
            CreateButtons();
            this.enabled = false;
        }
    }

    private void CreateButtons()
    {
        for(int i =0; i < m_Banner.m_Components.Count; i++)
        {
            GameObject sign = Instantiate(m_SignReference, transform);
            Texture2D icon = m_Banner.m_Components[i].m_Icon;
            if(icon == null)
            {
                Debug.Log("Icon null");
                // A banner without an icon gets no sign.
                Destroy(sign);
                continue;
            }
            sign.transform.Find("Icon").GetComponent<SpriteRenderer>().sprite = Sprite.Create(icon, new Rect(0f, 0f, icon.width, icon.height), new Vector2(0.5f, 0.5f));
            sign.transform.Find("AppName").GetComponent<TextMesh>().text = m_Banner.m_Components[i].m_AppName;
            m_Signs.Add(sign);
        }

        GetComponent<BoxCollider2D>().enabled = true;
        // Signs sit 0.8 apart going down. For example, with three signs they are at y 0, -0.8 and
        // -1.6, and the collider is 2.4 tall, centred at -0.8.
        GetComponent<BoxCollider2D>().offset = new Vector2(0f, -0.4f * (m_Signs.Count-1));
        GetComponent<BoxCollider2D>().size = new Vector2(1.5f, 0.8f * m_Signs.Count);

        transform.Find("Background").GetComponent<SpriteRenderer>().size = new Vector2(1.25f, 0.8f * m_Signs.Count);
        transform.Find("Background").gameObject.SetActive(true);

        for (int i =0; i< m_Signs.Count; i++)
        {
            m_Signs[i].transform.localPosition = new Vector3(-0.05f, -0.8f * i, 0f);
            m_Signs[i].SetActive(true);
        }
    }
}
