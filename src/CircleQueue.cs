/// <summary>
/// Fixed ring of reusable objects: Get hands out the slots in turn and creates each one on first
/// use, so after a full turn the oldest object comes back.
/// </summary>
public class CircleQueue<T> where T : new()
{
    T[] m_arrItem;
    uint m_uiNext;

    public CircleQueue(uint _uiCapacity)
    {
        m_arrItem = new T[_uiCapacity];
    }

    public T Get()
    {
        uint uiIndex = m_uiNext;
        m_uiNext = (m_uiNext + 1) % (uint)m_arrItem.Length;
        if (null == m_arrItem[uiIndex])
        {
            m_arrItem[uiIndex] = new T();
        }
        return m_arrItem[uiIndex];
    }
}
