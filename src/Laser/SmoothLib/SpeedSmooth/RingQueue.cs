/*
 * A fixed-size circular FIFO that keeps one slot empty, so head == tail means empty and head one
 * past tail means full, with no separate count. Push writes at the tail and advances it, Pop only
 * advances the head, and both wrap modulo the capacity, so at most capacity minus one items are
 * held.
 */
namespace Laser.SmoothLib.SpeedSmooth
{
    internal class RingQueue<T>
    {
        #region 构造、析构

        /// <summary>
        /// 构造RingQueue
        /// </summary>
        /// <param name="i">容量大小,该容量会有一个额外的element被浪费掉,i(capacity) = max+1</param>
        public RingQueue(uint i)
        {
            // With a capacity of 1 the queue is always full. With 0, IsFull divides by zero, so
            // every Push throws.
            m_nCapacity = i;
            m_pItems = new T[i];
            m_nHead = 0;
            m_nTail = 0;
        }

        #endregion

        #region 公共属性

        /// <summary>
        /// 压入一个元素
        /// </summary>
        /// <param name="obj">被压元素</param>
        /// <returns>压入是否成功(队列满则会失败)</returns>
        public bool Push(T obj)
        {
            if (IsFull())
            {
                return false;
            }
            m_pItems[m_nTail] = obj;
            m_nTail = (m_nTail + 1) % m_nCapacity;
            return true;

        }

        /// <summary>
        /// 弹出一个元素
        /// </summary>
        /// <returns>弹出是否成功(队列空则会失败)</returns>
        public bool Pop()
        {
            if (IsEmpty())
            {
                return false;
            }
            m_nHead = (m_nHead + 1) % m_nCapacity;
            return true;
        }

        /// <summary>
        /// 清空队列
        /// </summary>
        /// <returns>恒成功</returns>
        public bool Clear()
        {
            m_nHead = m_nTail = 0;
            return true;
        }


        /// <summary>
        /// 返回队头
        /// </summary>
        /// <returns>队头</returns>
        public T GetHead()
        {
            if (IsEmpty())
            {
                return default(T);
            }
            return m_pItems[m_nHead];
        }

        /// <summary>
        /// 返回队尾
        /// </summary>
        /// <returns>队尾</returns>
        public T GetTail()
        {
            if (IsEmpty())
            {
                return default(T);
            }
            // Steps the tail back one slot without going below zero: with tail 0 and capacity
            // 1000, (0 + 1000 - 1) % 1000 = 999, the slot written last.
            return m_pItems[(m_nTail + m_nCapacity - 1) % m_nCapacity]; 
        }

        /// <summary>
        /// 判断队列是否为空
        /// </summary>
        /// <returns>是否空</returns>
        public bool IsEmpty()
        {
            if (m_nHead == m_nTail)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 返回队列是否为满
        /// </summary>
        /// <returns>是否满</returns>
        public bool IsFull()
        {
            // With capacity 4, head 0 and tail 3 count as full while holding three items; this is
            // the slot that is given up.
            if (m_nHead == (m_nTail + 1) % m_nCapacity)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 返回队列内的元素个数
        /// </summary>
        /// <returns>队列大小</returns>
        public uint GetSize()
        {
            // The uint wraparound of tail - head cancels once capacity is added: with head 998,
            // tail 2 and capacity 1000 the result is 4.
            return (m_nTail - m_nHead + m_nCapacity) % m_nCapacity;
        }

        #endregion

        #region 私有成员

        private T[] m_pItems;
        private uint m_nHead;
        private uint m_nTail;
        private uint m_nCapacity;

        #endregion

    }
}
