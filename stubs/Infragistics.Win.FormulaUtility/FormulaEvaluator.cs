// Stand-in for the vendor's formula utilities, written from the callers in src/. Not the vendor's code.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Infragistics.Win.FormulaUtility
{
	public class FormulaException : Exception
	{
		public FormulaException(string message) : base(message)
		{
		}
	}

	public class FormulaEvaluator
	{
		private readonly string text;
		private readonly Func<string, object> resolve;
		private int position;

		private FormulaEvaluator(string text, Func<string, object> resolve)
		{
			this.text = text ?? string.Empty;
			this.resolve = resolve;
		}

		public static object Evaluate(string formula, Func<string, object> resolve)
		{
			FormulaEvaluator evaluator = new FormulaEvaluator(formula, resolve);
			object result = evaluator.ParseComparison();
			evaluator.SkipSpaces();
			if (evaluator.position < evaluator.text.Length)
				throw new FormulaException("Unexpected '" + evaluator.text.Substring(evaluator.position) + "'.");

			return result;
		}

		public static bool ToBoolean(object value)
		{
			if (value is bool)
				return (bool)value;

			double number;
			if (TryNumber(value, out number))
				return number != 0;

			return string.Equals(Convert.ToString(value, CultureInfo.InvariantCulture), "true", StringComparison.OrdinalIgnoreCase);
		}

		#region Parsing

		private void SkipSpaces()
		{
			while (this.position < this.text.Length && char.IsWhiteSpace(this.text[this.position]))
				this.position++;
		}

		private bool Take(string token)
		{
			this.SkipSpaces();
			if (string.CompareOrdinal(this.text, this.position, token, 0, token.Length) != 0)
				return false;

			this.position += token.Length;
			return true;
		}

		private object ParseComparison()
		{
			object left = this.ParseSum();
			while (true)
			{
				string op = this.Take("<=") ? "<=" : this.Take(">=") ? ">=" : this.Take("<>") ? "<>" : this.Take("!=") ? "<>" : this.Take("=") ? "=" : this.Take("<") ? "<" : this.Take(">") ? ">" : null;
				if (op == null)
					return left;

				object right = this.ParseSum();
				int comparison = CompareValues(left, right);
				switch (op)
				{
					case "<=": left = comparison <= 0; break;
					case ">=": left = comparison >= 0; break;
					case "<>": left = comparison != 0; break;
					case "=": left = comparison == 0; break;
					case "<": left = comparison < 0; break;
					default: left = comparison > 0; break;
				}
			}
		}

		private object ParseSum()
		{
			object left = this.ParseProduct();
			while (true)
			{
				if (this.Take("+"))
					left = ToNumber(left) + ToNumber(this.ParseProduct());
				else if (this.Take("-"))
					left = ToNumber(left) - ToNumber(this.ParseProduct());
				else
					return left;
			}
		}

		private object ParseProduct()
		{
			object left = this.ParseUnary();
			while (true)
			{
				if (this.Take("*"))
					left = ToNumber(left) * ToNumber(this.ParseUnary());
				else if (this.Take("/"))
				{
					double divisor = ToNumber(this.ParseUnary());
					if (divisor == 0)
						throw new FormulaException("Division by zero.");

					left = ToNumber(left) / divisor;
				}
				else
					return left;
			}
		}

		private object ParseUnary()
		{
			if (this.Take("-"))
				return -ToNumber(this.ParseUnary());

			return this.ParsePrimary();
		}

		private object ParsePrimary()
		{
			this.SkipSpaces();
			if (this.position >= this.text.Length)
				throw new FormulaException("Unexpected end of formula.");

			char c = this.text[this.position];
			if (c == '(')
			{
				this.position++;
				object value = this.ParseComparison();
				if (!this.Take(")"))
					throw new FormulaException("')' expected.");

				return value;
			}

			if (c == '"')
			{
				int end = this.text.IndexOf('"', this.position + 1);
				if (end < 0)
					throw new FormulaException("Unterminated text.");

				string value = this.text.Substring(this.position + 1, end - this.position - 1);
				this.position = end + 1;
				return value;
			}

			if (c == '[')
			{
				int end = this.text.IndexOf(']', this.position + 1);
				if (end < 0)
					throw new FormulaException("']' expected.");

				string reference = this.text.Substring(this.position + 1, end - this.position - 1).Trim();
				this.position = end + 1;
				int slash = reference.LastIndexOf('/');
				string name = slash >= 0 ? reference.Substring(slash + 1) : reference;
				return this.resolve != null ? this.resolve(name) : null;
			}

			if (char.IsDigit(c) || c == '.')
			{
				int start = this.position;
				while (this.position < this.text.Length && (char.IsDigit(this.text[this.position]) || this.text[this.position] == '.'))
					this.position++;

				return double.Parse(this.text.Substring(start, this.position - start), CultureInfo.InvariantCulture);
			}

			if (char.IsLetter(c))
			{
				int start = this.position;
				while (this.position < this.text.Length && char.IsLetterOrDigit(this.text[this.position]))
					this.position++;

				string name = this.text.Substring(start, this.position - start).ToLowerInvariant();
				if (name == "true" || name == "false")
					return name == "true";

				return this.ParseFunction(name);
			}

			throw new FormulaException("Unexpected '" + c + "'.");
		}

		private object ParseFunction(string name)
		{
			if (!this.Take("("))
				throw new FormulaException("'(' expected after " + name + ".");

			List<object> arguments = new List<object>();
			if (!this.Take(")"))
			{
				do
				{
					arguments.Add(this.ParseComparison());
				}
				while (this.Take(","));

				if (!this.Take(")"))
					throw new FormulaException("')' expected.");
			}

			switch (name)
			{
				case "and": return arguments.TrueForAll(ToBoolean);
				case "or": return arguments.Exists(ToBoolean);
				case "not": return arguments.Count == 1 ? (object)!ToBoolean(arguments[0]) : Fail(name);
				case "if": return arguments.Count == 3 ? (ToBoolean(arguments[0]) ? arguments[1] : arguments[2]) : Fail(name);
				default: throw new FormulaException("Unknown function " + name + ".");
			}
		}

		private static object Fail(string name)
		{
			throw new FormulaException("Wrong number of arguments for " + name + ".");
		}

		#endregion // Parsing

		#region Values

		private static bool TryNumber(object value, out double number)
		{
			number = 0;
			if (value == null || value is DBNull || value is bool || value is DateTime)
				return false;

			if (value is IConvertible && !(value is string))
			{
				number = Convert.ToDouble(value, CultureInfo.InvariantCulture);
				return true;
			}

			return double.TryParse(Convert.ToString(value, CultureInfo.CurrentCulture), NumberStyles.Float, CultureInfo.CurrentCulture, out number);
		}

		private static double ToNumber(object value)
		{
			double number;
			if (value == null || value is DBNull)
				return 0;

			if (value is bool)
				return (bool)value ? 1 : 0;

			if (!TryNumber(value, out number))
				throw new FormulaException("'" + value + "' is not a number.");

			return number;
		}

		private static int CompareValues(object left, object right)
		{
			double a, b;
			if (TryNumber(left, out a) && TryNumber(right, out b))
				return a.CompareTo(b);

			if (left is DateTime && right is DateTime)
				return ((DateTime)left).CompareTo((DateTime)right);

			if (left is bool && right is bool)
				return ((bool)left).CompareTo((bool)right);

			return string.Compare(Convert.ToString(left, CultureInfo.CurrentCulture), Convert.ToString(right, CultureInfo.CurrentCulture), StringComparison.CurrentCultureIgnoreCase);
		}

		#endregion // Values
	}
}
