/*
 * Maps a speed to a power value through a NURBS curve built from sample points. Initialize splits
 * the first nN points into X and Y lists and passes them with the degree to FPMappingCurve, and
 * GetValue evaluates that curve at a given speed.
 */
namespace SmoothLib
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using NurbsNet;
    public class NurbsSpline
    {
        FPMappingCurve fPMappingCurve;
        public NurbsSpline()
        {
            fPMappingCurve = new FPMappingCurve();
        }
        public void Initialize(List<Point> pointList, int nN, int nurbsDegree)
        {
            List<double> xList = new List<double>();
            List<double> yList = new List<double>();
            // pointList must hold at least nN points, or the indexing throws.
            for (int i = 0; i < nN; i++)
            {
                xList.Add(pointList[i].X);
                yList.Add(pointList[i].Y);
            }

            fPMappingCurve.Initialize(xList, yList, nN, nurbsDegree);
        }
        public bool GetValue(double nSpeed, ref double nPower)
        {
            try
            {
                nPower = fPMappingCurve.GetNurbsPoint(nSpeed);
                return true;
            }
            catch (Exception)
            {
                // Any exception from the evaluation becomes false, and nPower keeps the value the
                // caller passed in.
                return false;
            }
        }
    }


}
