// Stand-in for MVTec HALCON's .NET library (HalconDotNet), which no package registry here serves and which
// needs the maker's native library and a licence. Only the members this program calls, written from its callers.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace HalconDotNet
{
    /// <summary>An iconic object; keeps its contours as polylines of points (X = column, Y = row).</summary>
    [Serializable]
    public class HObject
    {
        public List<PointF[]> Contours = new List<PointF[]>();
    }

    [Serializable]
    public class HImage : HObject
    {
        public readonly Bitmap Picture;

        public HImage(string fileName)
        {
            Picture = new Bitmap(fileName);
        }

        public void GetImageSize(out int width, out int height)
        {
            width = Picture.Width;
            height = Picture.Height;
        }
    }

    [Serializable]
    public class HXLD : HObject
    {
        public HXLD() { }

        public HXLD(HObject obj)
        {
            Contours.AddRange(obj.Contours);
        }
    }

    [Serializable]
    public class HXLDCont : HXLD
    {
        /// <summary>A cross of two bars of length size centred on the point, turned by angle (radians).</summary>
        public void GenCrossContourXld(double row, double column, double size, double angle)
        {
            float c = (float)(Math.Cos(angle) * size / 2), s = (float)(Math.Sin(angle) * size / 2);
            float x = (float)column, y = (float)row;
            Contours = new List<PointF[]>
            {
                new[] { new PointF(x - c, y + s), new PointF(x + c, y - s) },
                new[] { new PointF(x - s, y - c), new PointF(x + s, y + c) }
            };
        }

        public void GenContourPolygonXld(HTuple rows, HTuple columns)
        {
            Contours = new List<PointF[]> { rows.Values.Select((row, i) => new PointF((float)columns.Values[i], (float)row)).ToArray() };
        }
    }

    [Serializable]
    public class HTuple
    {
        public readonly double[] Values;

        public HTuple(params double[] values)
        {
            Values = values;
        }

        public static implicit operator HTuple(double value) { return new HTuple(value); }

        public static explicit operator double(HTuple tuple) { return tuple.Values[0]; }

        public HTuple TupleDeg()
        {
            return new HTuple(Values.Select(v => v * 180 / Math.PI).ToArray());
        }

        public HTuple TupleConcat(HTuple other)
        {
            return new HTuple(Values.Concat(other.Values).ToArray());
        }

        public override string ToString()
        {
            return string.Join(",", Values);
        }
    }

    public static class HMisc
    {
        public static double DistancePp(double row1, double column1, double row2, double column2)
        {
            return Math.Sqrt((row2 - row1) * (row2 - row1) + (column2 - column1) * (column2 - column1));
        }

        /// <summary>angle_lx: the line from point 1 to point 2 against the horizontal, counter-clockwise, -pi..pi.</summary>
        public static double AngleLx(double row1, double column1, double row2, double column2)
        {
            return Math.Atan2(row1 - row2, column2 - column1);
        }
    }
}
