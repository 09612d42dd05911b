using System;
using System.Globalization;
using System.Text.RegularExpressions;
using NCalc;

namespace DRADELOR.Model
{
    /// <summary>
    /// Fills a skill text: each {expression} in it is worked out with NCalc, value_1 ... value_7
    /// being the skill's values and the functions those of the caller's handler (power, p, q).
    /// Text without braces is given back as it is.
    /// </summary>
    public static class DescriptionGenerator
    {
        public static string Evaluate(string input, EvaluateFunctionHandler function, int[] values)
        {
            if (string.IsNullOrEmpty(input)) return input;
            return Regex.Replace(input, @"\{([^}]*)\}", m =>
            {
                var expression = new Expression(m.Groups[1].Value);
                for (var i = 0; i < values.Length; i++) expression.Parameters["value_" + (i + 1)] = values[i];
                expression.EvaluateFunction += function;
                return Convert.ToString(expression.Evaluate(), CultureInfo.InvariantCulture);
            });
        }

        /// <summary>A per-mille value as a percentage: p(150) is 15.</summary>
        public static double p(int value)
        {
            return value / 10.0;
        }

        /// <summary>A value in thousandths as a whole number: q(2500) is 2.5 (seconds, rates).</summary>
        public static double q(int value)
        {
            return value / 1000.0;
        }
    }
}
