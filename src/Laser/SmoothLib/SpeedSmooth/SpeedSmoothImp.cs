/*
 * Time-windowed averages for one axis. Step records each segment's distance and time in a step
 * queue, and sets speed to the total distance over the total time of the newest segments whose
 * time still covers m_nMinTimeSpeed. It also records the speed that held before the segment in a
 * speed queue trimmed against m_nMinTimeAcceleration. GetAcceleration divides the change from the
 * oldest kept speed to the current speed by the speed window's time. Every call except the
 * constructor needs a successful Init first, and Step must update the queues and running totals
 * together.
 */
namespace Laser.SmoothLib.SpeedSmooth
{
    /// <summary>
    /// 平滑单轴速度/加速度结构体
    /// </summary>
    internal class StepItem
    {
        /// <summary>
        /// 构造速度快照对象
        /// </summary>
        /// <param name="nLength">每样快照的步长</param>
        /// <param name="nTime">每样快照的步时间</param>
        public StepItem(double nLength, double nTime)
        {
            m_nLength = nLength;
            m_nTime = nTime;
        }

        public double m_nLength; // 路程
        public double m_nTime; // 路时间

    }

    /// <summary>
    /// 平滑单轴速度/加速度结构体
    /// </summary>
    internal class SpeedItem
    {
        /// <summary>
        /// 构造速度快照对象
        /// </summary>
        /// <param name="nSpeed">速度值</param>
        /// <param name="nTime">时间值</param>
        public SpeedItem(double nSpeed, double nTime)
        {
            m_nSpeed = nSpeed;
            m_nTime = nTime;
        }

        public double m_nSpeed; // 速度值
        /// <summary>
        /// The duration of the step during which this speed was queued. It is subtracted from
        /// m_nTotalSpeedTime when the item leaves the queue.
        /// </summary>
        public double m_nTime; // 速度新鲜度
    }

    /// <summary>
    /// 速度/加速度平滑算法实现(该message处理必须不间断,因为这个对象会是连续状态自动机)
    /// </summary>
    internal class SpeedSmoothImp
    {
        /// <summary>
        /// 构造速度自动机实现对象(该message处理必须不间断,因为这个对象会是连续状态自动机)
        /// </summary>
        public SpeedSmoothImp()
        {
            m_bReady = false;
            m_nMinTimeSpeed = 0.0f;
            m_nMinTimeAcceleration = 0.0f;
            m_nTotalStepLength = 0.0f;
            m_nTotalStepTime = 0.0f;
            m_nCurrentSpeed = 0.0f;
            m_nTotalSpeedTime = 0.0f;
        }

        /// <summary>
        /// 初始化参数(该message处理必须不间断,因为这个对象会是连续状态自动机)
        /// </summary>
        /// <param name="nParam">初始化对象参数</param>
        /// <returns>是否初始化成功</returns>
        public bool Init(ParameterHeader nParam)
        {
            // A ParameterHeader that is not a Paramter, or a window that is zero or negative,
            // fails without changing any state.
            Paramter pParam = nParam as Paramter;
            if (pParam == null || pParam.m_nMinTimeSpeed <= 0.0f || pParam.m_nMinTimeAcceleration <= 0.0f)
            {//不能满足Speed/Acceleration要求
                return false;
            }
            m_nMinTimeSpeed = pParam.m_nMinTimeSpeed;/// 用时间量主要是为了应付各种插补和非插补模式
            m_nMinTimeAcceleration = pParam.m_nMinTimeAcceleration;/// 同上
            m_bReady = true;
            return true;
        }

        /// <summary>
        /// 计数一小步前进参数
        /// </summary>
        /// <param name="nLength">前进路程</param>
        /// <param name="nTime">前进时间</param>
        /// <returns></returns>
        public bool Step(double nLength, double nTime)
        {
            if (!m_bReady)
            {//尚没有Init,直接返回
                return false;
            }

            StepItem pStepItem = new StepItem(nLength, nTime);
            // Each queue holds at most 999 items (capacity 1000 minus the unused slot). With a
            // window of 10 and steps of 0.01, trimming cannot keep up and Push starts failing.
            if (m_pStepItems.Push(pStepItem) == false)
            {//队列已满,返回
                return false;
            }

            // The speed queued here is the value from before this step, paired with this step's
            // duration.
            SpeedItem pSpeedItem = new SpeedItem(m_nCurrentSpeed, nTime);
            if (m_pSpeedItems.Push(pSpeedItem) == false)
            {//队列已满,返回
                return false;
            }

            m_nTotalStepLength += nLength;
            m_nTotalStepTime += nTime;
            // Example with window 10: four steps of time 4 and lengths 2, 2, 2, 6 reach total time
            // 16. The first item is dropped because 16 - 4 = 12 is at least 10, and dropping the
            // next would leave 8. The speed becomes 10 / 12.
            if (m_nTotalStepTime > m_nMinTimeSpeed)
            {
                //循环排出步长队列
                StepItem pOldestStepItem = m_pStepItems.GetHead();
                if (pOldestStepItem == null)
                {
                    return false;
                }
                // Dropping stops before the remaining time would fall below the positive window,
                // so the newest step always stays queued.
                while (m_nTotalStepTime - pOldestStepItem.m_nTime >= m_nMinTimeSpeed)
                {
                    m_nTotalStepLength -= pOldestStepItem.m_nLength;
                    m_nTotalStepTime -= pOldestStepItem.m_nTime;
                    m_pStepItems.Pop();
                    pOldestStepItem = m_pStepItems.GetHead();
                }
            }
            // Guards against dividing by zero when the window time is zero, for example after
            // zero-time steps.
            m_nCurrentSpeed = (m_nTotalStepTime <= 0.0f ? 0.0f : (m_nTotalStepLength / m_nTotalStepTime));

            //循环排出速度队列
            m_nTotalSpeedTime += nTime;
            // Trims the speed queue the same way, using the acceleration window. Only times are
            // tracked here; the speeds are read later by GetAcceleration.
            if (m_nTotalSpeedTime > m_nMinTimeAcceleration)
            {
                SpeedItem pOldestSpeedItem = m_pSpeedItems.GetHead();
                if (pOldestSpeedItem == null)
                {
                    return false;
                }
                while (m_nTotalSpeedTime - pOldestSpeedItem.m_nTime >= m_nMinTimeAcceleration)
                {
                    m_nTotalSpeedTime -= pOldestSpeedItem.m_nTime;
                    m_pSpeedItems.Pop();
                    pOldestSpeedItem = m_pSpeedItems.GetHead();
                }
            }

            return true;
        }

        /// <summary>
        /// 重置所有计算参数
        /// </summary>
        /// <returns>是否重置成功</returns>
        public bool Reset()
        {
            if (!m_bReady)
            {//尚没有Init,直接返回
                return false;
            }
            m_pStepItems.Clear(); // 清空队列
            m_nTotalStepLength = 0.0f;/// 距离清0
            m_nTotalStepTime = 0.0f; // 时间清0
            m_pSpeedItems.Clear(); // 清空队列
            m_nCurrentSpeed = 0.0f; // 速度清0
            m_nTotalSpeedTime = 0.0f; // 时间清0
            return true;
        }

        /// <summary>
        /// 获取当前速度
        /// </summary>
        /// <returns>当前速度</returns>
        public double GetSpeed()
        {
            if (!m_bReady)
            {//尚没有Init,直接返回
                return 0.0f;
            }
            return m_nCurrentSpeed;
        }

        /// <summary>
        /// 获取当前加速度
        /// </summary>
        /// <returns>当前加速度</returns>
        public double GetAcceleration()
        {
            if (!m_bReady)
            {//尚没有Init,直接返回
                return 0.0f;
            }
            SpeedItem pOldestSpeedItem = m_pSpeedItems.GetHead();
            if (pOldestSpeedItem == null)
            {
                return 0.0f;
            }

            if (m_nTotalSpeedTime <= 0)
                return 0;

            // Example: current speed 2, oldest kept speed 1, window time 4 gives (2 - 1) / 4 =
            // 0.25.
            return (m_nCurrentSpeed - pOldestSpeedItem.m_nSpeed) / m_nTotalSpeedTime;
        }

        RingQueue<StepItem> m_pStepItems = new RingQueue<StepItem>(1000);
        RingQueue<SpeedItem> m_pSpeedItems = new RingQueue<SpeedItem>(1000);

        bool m_bReady;// 是否就绪
        double m_nMinTimeSpeed;// 用时间量主要是为了应付各种插补和非插补模式
        double m_nMinTimeAcceleration;// 同上
        double m_nTotalStepLength;// 总共的步长
        double m_nTotalStepTime;// 总共的步时间
        double m_nCurrentSpeed;// 当前速度
        double m_nTotalSpeedTime;// 总共的速度时间

    }
}
