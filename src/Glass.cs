using UnityEngine;

/// <summary>
/// Holder on the head for glasses and juice. Drinking starts at the first Activate call and ends
/// once the calls stop for 0.07 s; it never takes the item.
/// </summary>
[AddComponentMenu("Project/Glass")]
public class Glass : MonoBehaviour, IHolder
{
	public event GlassEvent onStart;
	public event GlassEvent onEnd;

	ItemTag[] m_AcceptTags = new ItemTag[] { ItemTag.glass, ItemTag.juice };
	float m_Deactivate;
	bool m_Drinking;

	public void Activate(Collider2D c, Dragable drg)
	{
		if (!m_Drinking)
		{
			m_Drinking = true;
			if (onStart != null)
			{
				onStart();
			}
		}
		m_Deactivate = 0.07f;
	}

	void Update()
	{
		if (m_Drinking)
		{
			m_Deactivate -= Time.deltaTime;
			if (m_Deactivate < 0)
			{
				m_Drinking = false;
				if (onEnd != null)
				{
					onEnd();
				}
			}
		}
	}

	public bool Add(Dragable drg, Vector3 dstinationPoint)
	{
		return false;
	}

	public void Remove(Dragable drg)
	{
	}

	public void SetActive(bool active)
	{
	}

	public bool CompareTag(ItemTag[] tags, string id, Collider2D collider = null)
	{
		return TagUtil.check(m_AcceptTags, tags);
	}

	public bool NeedOverlap()
	{
		return true;
	}

	public GameObject GetGameObject()
	{
		return gameObject;
	}
}
