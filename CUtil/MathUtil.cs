using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using CUtil;

namespace CUtil
{
	public class MathUtil
	{
		public MathUtil() { }

		public ValueLimitCalculator GetValueLimitCalculator()
		{
			return new ValueLimitCalculator();
		}

		public ValueLimitCalculator GetValueLimitCalculator(PointF[] doubleextPoints)
		{
			return new ValueLimitCalculator(doubleextPoints);
		}

		//the following class and method is used to calculate the limits of cloup of free float data.
		//Usage:
		//  MathUtil.ValueLimitCalculator calculator = new MathUtil().GetValueLimitCalculator(points);
		//  double value = (double)(int)calculator.XMax;
		public class ValueLimitCalculator
		{
			public double XMin=0;
			public double XMax=0;
			public double YMin=0;
			public double YMax=0;

			public ValueLimitCalculator() { }

			public ValueLimitCalculator(PointF[] doubleextPoints)
			{
                CalculateFloatValueLimits(doubleextPoints);
			}

            private void CalculateFloatValueLimits(PointF[] doubleextPoints)
            {
                int nLength = doubleextPoints.Length;
                // Start values sit outside any real coordinate so the first point replaces them;
                // with an empty array they stay as they are, and GetRangeX/GetRangeY come out
                // negative.
                double XMaxTemp = double.MinValue;
                double YMaxTemp = double.MinValue;
                double XMinTemp = double.MaxValue;
                double YMinTemp = double.MaxValue;

                for (int i = 0; i < nLength; i++)
                {
                    double x = doubleextPoints[i].X;
                    double y = doubleextPoints[i].Y;

                    if (XMinTemp > x){
                        XMinTemp = x;
                    }
                    if (YMinTemp > y){
                        YMinTemp = y;
                    }
                    if (XMaxTemp < x){
                        XMaxTemp = x;
                    }
                    if (YMaxTemp < y){
                        YMaxTemp = y;
                    }
                }

                XMin = XMinTemp;
                XMax = XMaxTemp;
                YMin = YMinTemp;
                YMax = YMaxTemp;
            }

			public double GetRangeX()
			{
				return (XMax - XMin);
			}

			public double GetRangeY()
			{
				return (YMax-YMin);
			}
		}

		/// <summary>
		/// Truncate a certain value with a specific number of the specified digits.
		/// </summary>
		static public double TruncateFloatWithDigits(double fIn, int numberOfDigits)
		{
			if (fIn == 0) { return fIn; }
            // Formatting with the fixed culture keeps '.' as the separator that the split below
            // relies on, whatever the thread culture is.
            string strIn = fIn.ToString(Conversions.CultureAmerican);
			try
			{
				string[] strArray = strIn.Split(new char[] {'.'}, 100);
				// No fractional part in the text (an integer value, or exponent notation such as
				// "1E-05") means there is nothing to cut, so the input is returned unchanged.
				if( strArray.GetLength(0) < 2 ) return fIn;

				string strTruncated = strArray[1];
				// An exponent part such as "E-05" is kept apart so that only the mantissa digits are cut.
				string strExponent = "";
				int nExponent = strTruncated.IndexOfAny(new char[] {'E', 'e'});
				if (nExponent >= 0)
				{
					strExponent = strTruncated.Substring(nExponent);
					strTruncated = strTruncated.Remove(nExponent);
				}
				if (strTruncated.Length > numberOfDigits)
				{
					// Cuts digits without rounding: 3.789 with 2 digits gives 3.78, and -3.789
					// gives -3.78, since the sign stays in the integer part.
					strTruncated = strTruncated.Remove(numberOfDigits);
				}
				string strTransformed = strArray[0]+"."+strTruncated+strExponent;
				double floatTransformed = Convert.ToDouble(strTransformed, Conversions.CultureAmerican);
				return floatTransformed;
			}
			catch(Exception e)
			{
				Debug.Assert(false, "Error truncating value " + strIn +"; "+ e.Message);
				return fIn;
			}
		}

		//Do not truncate, only format
		public static string FormatStringWithTwoDigits(double fIn)
		{
			// "N" uses the current culture, so separators vary and group separators are added
			// (1234.567 gives "1,234.57" in an English culture).
			string str = fIn.ToString("N");
			return str;
		}

		/// <summary>
		/// format a double value to have two digit after the point,
		/// so that the precision can be controled
		/// </summary>
		public static double FormatFloatWithTwoDigits(double fIn)
		{
			string strRet = fIn.ToString("N");
			// Parsing with the same current culture as the formatting gives the value rounded to
			// two decimals, such as 1234.567 to 1234.57.
			fIn = Convert.ToDouble(strRet);
			return fIn;
		}

		public static double FormatDoubleWithTwoDigits(double dIn)
		{
			string strRet = dIn.ToString("N");
			dIn = Convert.ToDouble(strRet);
			return dIn;
		}

    }//class
}//namespace
