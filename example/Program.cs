namespace SmoothLib.Example
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using Laser.SmoothLib.SpeedSmooth;

    /// <summary>
    /// Smooths an XY move and looks up the laser power for its speed.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            SpeedSmoothXY pSmooth = new SpeedSmoothXY();
            pSmooth.Init(new Paramter(10, 5));
            for (int i = 1; i <= 4; i++)
            {
                // Each step takes 5 time units and moves further than the last.
                pSmooth.Step(3 * i * 5, 4 * i * 5, 5, 5);
                Console.WriteLine("step {0}: speed X {1:F2}, Y {2:F2}, XY {3:F2}; acceleration XY {4:F3}",
                    i, pSmooth.GetSpeedX(), pSmooth.GetSpeedY(), pSmooth.GetSpeedXY(), pSmooth.GetAccelerationXY());
            }

            NurbsSpline pSpline = new NurbsSpline();
            List<Point> pPoints = new List<Point> { new Point(0, 0), new Point(50, 100), new Point(100, 100) };
            pSpline.Initialize(pPoints, pPoints.Count, 2);
            double nPower = 0;
            if (pSpline.GetValue(pSmooth.GetSpeedXY(), ref nPower))
            {
                Console.WriteLine("power at speed {0:F2}: {1:F2}", pSmooth.GetSpeedXY(), nPower);
            }
        }
    }
}
