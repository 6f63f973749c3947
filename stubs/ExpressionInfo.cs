// Stand-in for the report library that the two programs import: report expressions, kept as
// text and evaluated against one data row.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using GrapeCity.ActiveReports.PageReportModel;

namespace GrapeCity.Enterprise.Data.DataEngine.Expressions
{
    public enum ExpressionResultType { Auto, String }

    public class ExpressionInfo
    {
        private static readonly Regex FieldValue = new Regex(@"^Fields!(\w+)\.Value$");
        private static readonly Regex ToInt32 = new Regex(@"^ToInt32\((.*)\)$");

        private ExpressionInfo(string text, ExpressionResultType resultType = ExpressionResultType.Auto)
        {
            Text = text;
            ResultType = resultType;
        }

        private string Text { get; }

        private ExpressionResultType ResultType { get; }

        public static ExpressionInfo Parse(string text) => new ExpressionInfo(text);

        public static ExpressionInfo Parse(string text, ExpressionResultType resultType) => new ExpressionInfo(text, resultType);

        public static ExpressionInfo FromString(string text) => new ExpressionInfo(text);

        public static ExpressionInfo Constant(object value) => new ExpressionInfo(Convert.ToString(value, CultureInfo.InvariantCulture));

        public static implicit operator ExpressionInfo(string text) => new ExpressionInfo(text);

        /// <summary>Compares the expression texts ordinally.</summary>
        public int CompareTo(ExpressionInfo other) => string.CompareOrdinal(Text, other?.Text);

        /// <summary>
        /// Text that starts with "=" is an expression: Fields!X.Value, ToInt32(...) or a number;
        /// any other text is that text.
        /// </summary>
        internal object Evaluate(object row, IList<Field> fields)
        {
            var value = Text.StartsWith("=") ? Evaluate(Text.Substring(1), row, fields) : Text;
            return ResultType == ExpressionResultType.String ? Convert.ToString(value, CultureInfo.InvariantCulture) : value;
        }

        private static object Evaluate(string body, object row, IList<Field> fields)
        {
            var match = FieldValue.Match(body);
            if (match.Success)
            {
                var field = fields.First(f => f.Name == match.Groups[1].Value);
                return row.GetType().GetProperty(field.DataField).GetValue(row);
            }
            match = ToInt32.Match(body);
            if (match.Success)
            {
                return Convert.ToInt32(Evaluate(match.Groups[1].Value, row, fields), CultureInfo.InvariantCulture);
            }
            // Any other expression body reaches double.Parse and throws FormatException in this
            // stub. The library's expression engine instead evaluates operators and functions in
            // expressions.
            return double.Parse(body, CultureInfo.InvariantCulture);
        }
    }
}
