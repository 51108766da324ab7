/*
 * Adds int formatting that zero-pads the absolute value to the length of format, ignoring the
 * characters in format.
 */
using System;
using UnityEngine;

public static class AShimExtensions
{
        public static string ToStringMy(this Int32 value, string format)
        {
            bool isNeg = value < 0;
            if (isNeg)
            {
                value = -value;
            }
            string result = value.ToString();
            // The sign is not counted: -7 with "000" gives "-007", and longer numbers stay
            // unpadded.
            int zerosCount = format.Length - result.Length;
			for (int i = zerosCount; i > 0; i--)
            {
                result = "0" + result;
            }
            if (isNeg)
            {
               result = "-" + result;
            }
            return result;
        }
        
}
