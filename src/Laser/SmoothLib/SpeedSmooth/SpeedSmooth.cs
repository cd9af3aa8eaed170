/*
 * Public entry points for smoothed speed and acceleration. SpeedSmooth wraps one SpeedSmoothImp
 * for a single axis, while SpeedSmoothXY and SpeedSmoothXYZ hold one SpeedSmooth per axis and
 * forward each call to them. Callers pass a Paramter to Init first, then feed each segment's
 * per-axis distance and duration through Step, and read speed or acceleration at any time; Reset
 * drops the accumulated history. The multi-axis wrappers chain Init, Step and Reset with &&, so
 * the first axis that returns false stops the later ones from being called. Planar and spatial
 * values are Euclidean magnitudes of the per-axis results.
 */
namespace Laser.SmoothLib.SpeedSmooth
{
    /// <summary>
    /// Init accepts this base type but only succeeds when the object is actually a Paramter.
    /// </summary>
    public class ParameterHeader
    {
        /// <summary>
        /// 代表运动学参数的结构化,降低新加入参数对旧的接口的冲击
        /// </summary>
        public uint nVersion;
    }

    /// <summary>
    /// Both values are lengths of time windows. SpeedSmoothImp.Init rejects the object unless each
    /// one is strictly positive, and Step uses them as the minimum history span for averaging speed
    /// and for measuring acceleration.
    /// </summary>
    public class Paramter : ParameterHeader
    {
        /// <summary>
        /// 计算最小速度自变量(通常为最小速度的倒数)
        /// </summary>
        public double m_nMinTimeSpeed;
        /// <summary>
        /// 计算最小加速度自变量(通常为最小加速度的倒数)
        /// </summary>
        public double m_nMinTimeAcceleration;

        public Paramter(double nMinTimeSpeed, double nMinTimeAcceleration)
        {
            m_nMinTimeSpeed = nMinTimeSpeed;
            m_nMinTimeAcceleration = nMinTimeAcceleration;
        }
    }

    /// <summary>
    /// 平滑单轴运动学参数
    /// </summary>
    public class SpeedSmooth
    {
        /// <summary>
        /// The implementation is created here but left uninitialized. Until Init succeeds, Step and
        /// Reset return false and the getters return zero.
        /// </summary>
        public SpeedSmooth()
        {
            m_pImp = new SpeedSmoothImp();
        }

        /// <summary>
        /// 初始化参数
        /// </summary>
        /// <param name="obj">平滑加默参数,初始化轴</param>
        /// <returns>初始化是否ok</returns>
        public bool Init(ParameterHeader obj)
        {
            if (m_pImp == null)
            {
                return false;
            }
            // Init can be called again to change the window lengths. The implementation keeps its
            // queued history and totals instead of clearing them.
            return m_pImp.Init(obj);
        }

        /// <summary>
        /// 计数一步前进参数
        /// </summary>
        /// <param name="nLength">前进路程</param>
        /// <param name="nTime">前进时间</param>
        /// <returns></returns>
        public bool Step(double nLength, double nTime)
        {
            if (m_pImp == null)
            {
                return false;
            }
            // Returns false before Init, or when either internal history queue is already full.
            return m_pImp.Step(nLength, nTime);
        }

        /// <summary>
        /// 重置所有计算参数
        /// </summary>
        /// <returns></returns>
        public bool Reset()
        {
            if (m_pImp == null)
            {
                return false;
            }
            // Returns false if Init has never succeeded. Otherwise it empties both histories, so
            // speed and acceleration read zero until new steps arrive.
            return m_pImp.Reset();
        }

        /// <summary>
        /// 获取当前速度
        /// </summary>
        /// <returns>当前速度</returns>
        public double GetSpeed()
        {
            if (m_pImp == null)
            {
                return 0.0f;
            }
            return m_pImp.GetSpeed();
        }

        /// <summary>
        /// 获取当前加速度
        /// </summary>
        /// <returns>当前加速度</returns>
        public double GetAcceleration()
        {
            if (m_pImp == null)
            {
                return 0.0f;
            }
            // Acceleration is computed on each call from the speed history, not cached.
            return m_pImp.GetAcceleration();
        }

        private SpeedSmoothImp m_pImp;
    }

    /// <summary>
    /// 平滑联动XY速度/加速度的Helper对象
    /// </summary>
    public class SpeedSmoothXY
    {
        /// <summary>
        /// 初始化参数
        /// </summary>
        /// <param name="pParam">初始化参数</param>
        /// <returns>初始化参数是否成功</returns>
        public bool Init(ParameterHeader pParam)
        {
            if (m_pSpeedSmoothX == null || m_pSpeedSmoothY == null)
            {
                return false;
            }
            // Both axes receive the same parameter object. Because of &&, a failure on X leaves Y
            // uninitialized.
            return m_pSpeedSmoothX.Init(pParam) && m_pSpeedSmoothY.Init(pParam);

        }

        /// <summary>
        /// 增加分段运动学参数
        /// </summary>
        /// <param name="nLengthX">X轴前进路程</param>
        /// <param name="nLengthY">Y轴前进路程</param>
        /// <param name="nXTime">X轴前进时间</param>
        /// <param name="nYTime">Y轴前进时间</param>
        /// <returns>修改X,Y轴参数是否成功</returns>
        public bool Step(double nLengthX, double nLengthY, double nXTime, double nYTime)
        {
            if (m_pSpeedSmoothX == null || m_pSpeedSmoothY == null)
            {
                return false;
            }
            // Each axis gets its own time, so each keeps its own window. If X's step returns
            // false, Y is not stepped for this segment, and the two histories then cover different
            // segments.
            return m_pSpeedSmoothX.Step(nLengthX, nXTime) && m_pSpeedSmoothY.Step(nLengthY, nYTime);
        }

        /// <summary>
        /// 重置平滑参数
        /// </summary>
        /// <returns>重置是否成功</returns>
        public bool Reset()
        {
            if (m_pSpeedSmoothX == null || m_pSpeedSmoothY == null)
            {
                return false;
            }
            // If X is not ready, Y is not reset either.
            return m_pSpeedSmoothX.Reset() && m_pSpeedSmoothY.Reset();
        }

        /// <summary>
        /// 返回X方向即时速度
        /// </summary>
        /// <returns>X方向即时速度</returns>
        public double GetSpeedX()
        {
            if (m_pSpeedSmoothX == null)
            {
                return 0.0;
            }
            return m_pSpeedSmoothX.GetSpeed();
        }

        /// <summary>
        /// 返回Y方向即时速度
        /// </summary>
        /// <returns>Y方向即时速度</returns>
        public double GetSpeedY()
        {
            if (m_pSpeedSmoothY == null)
            {
                return 0.0;
            }
            return m_pSpeedSmoothY.GetSpeed();
        }

        /// <summary>
        /// 返回X-Y平面上的即时速度
        /// </summary>
        /// <returns>XY平面上的即时速度</returns>
        public double GetSpeedXY()
        {
            double dSpeedX = GetSpeedX();
            double dSpeedY = GetSpeedY();
            // Magnitude of the per-axis speeds: X 3 and Y 4 give 5. Signs drop out of the result.
            return System.Math.Sqrt(dSpeedX * dSpeedX + dSpeedY * dSpeedY);
        }

        /// <summary>
        /// 返回X方向即时加速度
        /// </summary>
        /// <returns>X方向即时加速度</returns>
        public double GetAccelerationX()
        {
            if (m_pSpeedSmoothX == null)
            {
                return 0;
            }
            return m_pSpeedSmoothX.GetAcceleration();
        }

        /// <summary>
        /// 返回Y方向即时加速度
        /// </summary>
        /// <returns>Y方向即时加速度</returns>
        public double GetAccelerationY()
        {
            if (m_pSpeedSmoothY == null)
            {
                return 0;
            }
            return m_pSpeedSmoothY.GetAcceleration();
        }

        /// <summary>
        /// 返回X-Y平面上的即时加速度
        /// </summary>
        /// <returns>X-Y平面上的即时加速度</returns>
        public double GetAccelerationXY()
        {
            double dAccelerationX = GetAccelerationX();
            double dAccelerationY = GetAccelerationY();
            // Combines per-axis accelerations, each measured over its own axis window; 3 and -4
            // give 5. This is not the rate of change of GetSpeedXY.
            return System.Math.Sqrt(dAccelerationX * dAccelerationX + dAccelerationY * dAccelerationY);
        }

        /// <summary>
        /// 构造
        /// </summary> 
        public SpeedSmoothXY()
        {
        }

        /// <summary>
        /// Both axes are created by the field initializers, before the empty constructor body runs.
        /// These private fields are not reassigned anywhere in the class.
        /// </summary>
        private SpeedSmooth m_pSpeedSmoothX = new SpeedSmooth();
        private SpeedSmooth m_pSpeedSmoothY = new SpeedSmooth();

    }

    /// <summary>
    /// 平滑联动XYZ速度/加速度计算的Helper对象
    /// </summary>
    public class SpeedSmoothXYZ
    {
        /// <summary>
        /// 初始化参数
        /// </summary>
        /// <param name="pParam">初始化参数</param>
        /// <returns>初始化参数是否成功</returns>
        public bool Init(ParameterHeader pParam)
        {
            if (m_pSpeedSmoothX == null || m_pSpeedSmoothY == null || m_pSpeedSmoothZ == null)
            {
                return false;
            }
            // All three axes share one parameter object. The chain stops at the first axis whose
            // Init fails.
            return m_pSpeedSmoothX.Init(pParam) && m_pSpeedSmoothY.Init(pParam) && m_pSpeedSmoothZ.Init(pParam);

        }

        /// <summary>
        /// 增加分段运动学参数
        /// </summary>
        /// <param name="nLengthX">X轴前进路程</param>
        /// <param name="nLengthY">Y轴前进路程</param>
        /// <param name="nLengthZ">Z轴前进路程</param>
        /// <param name="nXTime">X轴前进时间</param>
        /// <param name="nYTime">Y轴前进时间</param>
        /// <param name="nZTime">Z轴前进时间</param>
        /// <returns>修改X,Y,Z轴参数是否成功</returns>
        public bool Step(double nLengthX, double nLengthY, double nLengthZ, double nXTime, double nYTime, double nZTime)
        {
            if (m_pSpeedSmoothX == null || m_pSpeedSmoothY == null || m_pSpeedSmoothZ == null)
            {
                return false;
            }
            // X, Y and Z are stepped in that order, and a false result skips the remaining axes
            // for this segment.
            return m_pSpeedSmoothX.Step(nLengthX, nXTime) && m_pSpeedSmoothY.Step(nLengthY, nYTime) && m_pSpeedSmoothZ.Step(nLengthZ, nZTime);
        }

        /// <summary>
        /// 重置平滑参数
        /// </summary>
        /// <returns>重置是否成功</returns>
        public bool Reset()
        {
            if (m_pSpeedSmoothX == null || m_pSpeedSmoothY == null || m_pSpeedSmoothZ == null)
            {
                return false;
            }
            return m_pSpeedSmoothX.Reset() && m_pSpeedSmoothY.Reset() && m_pSpeedSmoothZ.Reset();
        }

        /// <summary>
        /// 返回X方向即时速度
        /// </summary>
        /// <returns>X方向即时速度</returns>
        public double GetSpeedX()
        {
            if (m_pSpeedSmoothX == null)
            {
                return 0.0;
            }
            return m_pSpeedSmoothX.GetSpeed();
        }

        /// <summary>
        /// 返回Y方向即时速度
        /// </summary>
        /// <returns>Y方向即时速度</returns>
        public double GetSpeedY()
        {
            if (m_pSpeedSmoothY == null)
            {
                return 0.0;
            }
            return m_pSpeedSmoothY.GetSpeed();
        }

        /// <summary>
        /// 返回Z方向即时速度
        /// </summary>
        /// <returns>Z方向即时速度</returns>
        public double GetSpeedZ()
        {
            if (m_pSpeedSmoothZ == null)
            {
                return 0.0;
            }
            return m_pSpeedSmoothZ.GetSpeed();
        }

        /// <summary>
        /// 返回X-Y-Z空间上的即时速度
        /// </summary>
        /// <returns>X-Y-Z空间上的即时速度</returns>
        public double GetSpeedXYZ()
        {
            double dSpeedX = GetSpeedX();
            double dSpeedY = GetSpeedY();
            double dSpeedZ = GetSpeedZ();
            // Spatial speed is the Euclidean length of the axis speeds: 1, 2 and 2 give 3.
            return System.Math.Sqrt(dSpeedX * dSpeedX + dSpeedY * dSpeedY + dSpeedZ * dSpeedZ);
        }

        /// <summary>
        /// 返回X方向即时加速度
        /// </summary>
        /// <returns>X方向即时加速度</returns>
        public double GetAccelerationX()
        {
            if (m_pSpeedSmoothX == null)
            {
                return 0;
            }
            return m_pSpeedSmoothX.GetAcceleration();
        }

        /// <summary>
        /// 返回Y方向即时加速度
        /// </summary>
        /// <returns>Y方向即时加速度</returns>
        public double GetAccelerationY()
        {
            if (m_pSpeedSmoothY == null)
            {
                return 0;
            }
            return m_pSpeedSmoothY.GetAcceleration();
        }

        /// <summary>
        /// 返回Z方向即时加速度
        /// </summary>
        /// <returns>Z方向即时加速度</returns>
        public double GetAccelerationZ()
        {
            if (m_pSpeedSmoothZ == null)
            {
                return 0;
            }
            return m_pSpeedSmoothZ.GetAcceleration();
        }

        /// <summary>
        /// 返回X-Y-Z空间上的即时加速度
        /// </summary>
        /// <returns>X-Y-Z空间上的即时加速度</returns>
        public double GetAccelerationXYZ()
        {
            double dAccelerationX = GetAccelerationX();
            double dAccelerationY = GetAccelerationY();
            double dAccelerationZ = GetAccelerationZ();
            // Same rule as the planar case, extended to three per-axis accelerations.
            return System.Math.Sqrt(dAccelerationX * dAccelerationX + dAccelerationY * dAccelerationY + dAccelerationZ * dAccelerationZ);
        }

        /// <summary>
        /// 构造初始化速度分析对象
        /// </summary> 
        public SpeedSmoothXYZ()
        {
        }

        /// <summary>
        /// Each axis has its own smoother and its own history.
        /// </summary>
        private SpeedSmooth m_pSpeedSmoothX = new SpeedSmooth();
        private SpeedSmooth m_pSpeedSmoothY = new SpeedSmooth();
        private SpeedSmooth m_pSpeedSmoothZ = new SpeedSmooth();

    }
}
