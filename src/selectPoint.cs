/*
 * Lays out count page-indicator dots centred on their parent and fills the one at index. When the
 * list is short it clones the first dot, and it hides dots beyond count. It does nothing if the
 * list is empty, since the first dot is the template.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SelectPoint : MonoBehaviour {

    public List<Image> m_listNode;
    public Sprite m_spriteNodesEmpty;
    public Sprite m_spriteNodesFill;
    public float m_nodeInterval = 50;

    public void init(int index, int count)
    {
        if (m_listNode.Count <= 0)
            return;
        // Example: count 3 at interval 50 gives a total width of 100, placing the dots at x = -50,
        // 0 and 50.
        float totalWidth = (count - 1) * m_nodeInterval;
        for (int i = 0; i < count; ++i)
        {
            if(i >= m_listNode.Count)
            {
                // Clones are added to the list under the template's parent with its scale, so
                // later calls reuse them.
                Image newNode = Instantiate(m_listNode[0]) as Image;
                m_listNode.Add(newNode);
                newNode.transform.SetParent(m_listNode[0].transform.parent);
                newNode.transform.localScale = m_listNode[0].transform.localScale;
            }
            m_listNode[i].gameObject.SetActive(true);
            m_listNode[i].transform.localPosition = new Vector3(i * m_nodeInterval - totalWidth / 2, 0);
            // An index outside 0 to count-1 leaves every dot empty.
            UiMgr.SetSpriteCustom(m_listNode[i], (i == index) ? m_spriteNodesFill : m_spriteNodesEmpty);
        }
        for(int i = count;i < m_listNode.Count; ++i)
        {
            m_listNode[i].gameObject.SetActive(false);
        }
    }
}
