namespace NurbsNet
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// 速度-功率映射曲线: a clamped NURBS curve whose control points are (speed, power) pairs. Every
    /// weight is 1, so the rational curve equals the plain B-spline over the same knots.
    /// </summary>
    public class FPMappingCurve
    {
        #region 公共方法

        /// <summary>
        /// 初始化曲线
        /// </summary>
        /// <param name="xList">控制点速度,递增</param>
        /// <param name="yList">控制点功率</param>
        /// <param name="nN">使用的控制点个数(取前nN个)</param>
        /// <param name="nurbsDegree">曲线阶次,至少为1</param>
        public void Initialize(List<double> xList, List<double> yList, int nN, int nurbsDegree)
        {
            if (nurbsDegree < 1 || nN < nurbsDegree + 1)
            {
                throw new ArgumentException("A curve of degree " + nurbsDegree + " needs a degree of at least 1 and at least degree+1 points, not " + nN + ".");
            }
            m_pX = xList.GetRange(0, nN).ToArray();
            m_pY = yList.GetRange(0, nN).ToArray();
            m_nDegree = nurbsDegree;

            // Clamped uniform knot vector: degree+1 zeros, evenly spaced inner knots, degree+1 ones.
            int nSpans = nN - nurbsDegree;
            m_pKnots = new double[nN + nurbsDegree + 1];
            for (int i = 0; i < m_pKnots.Length; i++)
            {
                m_pKnots[i] = Math.Min(1.0, Math.Max(0.0, (double)(i - nurbsDegree) / nSpans));
            }
        }

        /// <summary>
        /// 求给定速度下曲线上的功率
        /// </summary>
        /// <param name="x">速度,须在首末控制点速度之间</param>
        /// <returns>功率</returns>
        public double GetNurbsPoint(double x)
        {
            if (m_pKnots == null)
            {
                throw new InvalidOperationException("Initialize has not been called.");
            }
            if (x < m_pX[0] || x > m_pX[m_pX.Length - 1])
            {
                throw new ArgumentOutOfRangeException(nameof(x), x, "The speed lies outside the curve.");
            }

            // The speeds rise, so the curve's x rises with u and bisection finds the u that gives x.
            double nLow = 0.0;
            double nHigh = 1.0;
            for (int i = 0; i < 60; i++)
            {
                double nMid = (nLow + nHigh) / 2;
                if (Evaluate(m_pX, nMid) < x)
                {
                    nLow = nMid;
                }
                else
                {
                    nHigh = nMid;
                }
            }
            return Evaluate(m_pY, (nLow + nHigh) / 2);
        }

        #endregion

        #region 私有方法

        /// <summary>
        /// 用de Boor算法求曲线在参数u处的一个坐标
        /// </summary>
        /// <param name="pControl">控制点的该坐标</param>
        /// <param name="nU">参数,0到1</param>
        /// <returns>该坐标值</returns>
        private double Evaluate(double[] pControl, double nU)
        {
            int p = m_nDegree;
            // Knot span k with knots[k] <= u < knots[k+1]; u = 1 falls in the last span.
            int k = p;
            while (k < pControl.Length - 1 && nU >= m_pKnots[k + 1])
            {
                k++;
            }
            double[] pD = new double[p + 1];
            for (int j = 0; j <= p; j++)
            {
                pD[j] = pControl[j + k - p];
            }
            for (int r = 1; r <= p; r++)
            {
                for (int j = p; j >= r; j--)
                {
                    double nAlpha = (nU - m_pKnots[j + k - p]) / (m_pKnots[j + 1 + k - r] - m_pKnots[j + k - p]);
                    pD[j] = (1.0 - nAlpha) * pD[j - 1] + nAlpha * pD[j];
                }
            }
            return pD[p];
        }

        #endregion

        #region 私有成员

        private double[] m_pX; // 控制点速度
        private double[] m_pY; // 控制点功率
        private double[] m_pKnots; // 节点向量
        private int m_nDegree; // 阶次

        #endregion
    }
}
