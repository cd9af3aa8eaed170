/*
 * Checks NurbsSpline as a speed-to-power lookup. Each test builds a curve from flat x,y pairs
 * through Curve, then reads the power for a speed through Power or GetValue directly. Together
 * they cover evaluation across the knot spans, use of only the first nN points, and the checks in
 * Initialize. They also expect false returns that leave the output value untouched.
 */
namespace SmoothLib.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using Xunit;

    public class NurbsSplineTests
    {
        /// <summary>
        /// Reads the coordinates as consecutive speed, power pairs, so six numbers make three
        /// points; nN may be smaller than the pair count.
        /// </summary>
        private static NurbsSpline Curve(int nN, int nDegree, params double[] pCoordinates)
        {
            List<Point> pPoints = new List<Point>();
            for (int i = 0; i < pCoordinates.Length; i += 2)
            {
                pPoints.Add(new Point(pCoordinates[i], pCoordinates[i + 1]));
            }
            NurbsSpline pSpline = new NurbsSpline();
            pSpline.Initialize(pPoints, nN, nDegree);
            return pSpline;
        }

        private static double Power(NurbsSpline pSpline, double nSpeed)
        {
            double nPower = 0;
            Assert.True(pSpline.GetValue(nSpeed, ref nPower));
            return nPower;
        }

        [Fact]
        public void GetValue_MapsSpeedToPowerAlongTheCurve()
        {
            NurbsSpline pSpline = Curve(3, 2, 0, 0, 50, 100, 100, 100);

            // The expected values fit a quadratic curve with x = 100u and y = 200u - 100u²: speed
            // 50 gives u = 0.5 and 100 - 25 = 75, and speed 25 gives u = 0.25 and 50 - 6.25 =
            // 43.75.
            Assert.Equal(75.0, Power(pSpline, 50), 6);
            Assert.Equal(43.75, Power(pSpline, 25), 6);
            Assert.Equal(100.0, Power(pSpline, 100), 6);
        }

        [Fact]
        public void GetValue_FollowsEverySpanOfTheKnotVector()
        {
            NurbsSpline pLine = Curve(3, 1, 0, 10, 50, 60, 100, 60);
            Assert.Equal(35.0, Power(pLine, 25), 6);
            Assert.Equal(60.0, Power(pLine, 75), 6);

            NurbsSpline pArch = Curve(4, 2, 0, 0, 10, 40, 20, 40, 30, 0);
            Assert.Equal(40.0, Power(pArch, 15), 6);
        }

        [Fact]
        public void Initialize_UsesOnlyTheFirstNPoints()
        {
            NurbsSpline pSpline = Curve(3, 2, 0, 0, 50, 100, 100, 100, 200, 0);

            // The fourth point (200, 0) is left out, so the curve still ends at speed 100 and
            // speed 150 falls outside it.
            Assert.Equal(75.0, Power(pSpline, 50), 6);
            double nPower = 0;
            Assert.False(pSpline.GetValue(150, ref nPower));
        }

        [Fact]
        public void Initialize_RefusesADegreeBelowOneOrTooFewPoints()
        {
            Assert.Throws<ArgumentException>(() => Curve(2, 0, 0, 0, 10, 10));
            Assert.Throws<ArgumentException>(() => Curve(2, 2, 0, 0, 10, 10));
        }

        [Fact]
        public void GetValue_FailsBeforeInitializeAndOutsideTheCurve()
        {
            double nPower = 7;
            Assert.False(new NurbsSpline().GetValue(50, ref nPower));

            NurbsSpline pSpline = Curve(3, 2, 0, 0, 50, 100, 100, 100);
            Assert.False(pSpline.GetValue(150, ref nPower));
            Assert.False(pSpline.GetValue(-1, ref nPower));
            Assert.Equal(7.0, nPower);
        }
    }
}
