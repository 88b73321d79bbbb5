using System;
using System.Globalization;
using System.Text;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.SupportDialogs.ConditionalFormatting
{
	/// <summary>
	/// Builds the value lists of the condition rows and the display texts of operators and condition kinds.
	/// </summary>
	internal static class ConditionHelperMethods
	{
		#region GetOperatorsValueList

		/// <summary>
		/// Returns a value list of every <see cref="ConditionOperator"/> with its display text.
		/// </summary>
		internal static ValueList GetOperatorsValueList()
		{
			ValueList valueList = new ValueList();

			foreach ( ConditionOperator conditionOperator in Enum.GetValues( typeof( ConditionOperator ) ) )
				valueList.ValueListItems.Add( conditionOperator, ConditionHelperMethods.GetOperatorDisplayText( conditionOperator ) );

			return valueList;
		}

		#endregion // GetOperatorsValueList

		#region CreateLogicalOperatorValueList

		/// <summary>
		/// Returns a value list of the operators that combine the conditions of a group (AND, OR).
		/// </summary>
		internal static ValueList CreateLogicalOperatorValueList()
		{
			ValueList valueList = new ValueList();

			valueList.ValueListItems.Add( LogicalOperator.And, ConditionHelperMethods.GetLogicalOperatorDisplayText( LogicalOperator.And ) );
			valueList.ValueListItems.Add( LogicalOperator.Or, ConditionHelperMethods.GetLogicalOperatorDisplayText( LogicalOperator.Or ) );

			return valueList;
		}

		#endregion // CreateLogicalOperatorValueList

		#region CreateConditionTypesValueList

		/// <summary>
		/// Returns a value list of the kinds of condition contained in the given flags.
		/// </summary>
		internal static ValueList CreateConditionTypesValueList( ConditionType conditionTypes )
		{
			ValueList valueList = new ValueList();

			foreach ( ConditionType conditionType in new ConditionType[] { ConditionType.Operator, ConditionType.Formula, ConditionType.ConditionGroup, ConditionType.True } )
			{
				if ( ( conditionTypes & conditionType ) == conditionType )
					valueList.ValueListItems.Add( conditionType, ConditionHelperMethods.GetConditionTypeDisplayText( conditionType ) );
			}

			return valueList;
		}

		#endregion // CreateConditionTypesValueList

		#region Display texts

		/// <summary>
		/// Returns the display text of a condition operator, e.g. "Greater than".
		/// </summary>
		internal static string GetOperatorDisplayText( ConditionOperator conditionOperator )
		{
			return ConditionHelperMethods.GetDisplayText( "ConditionalFormatting_Operator_", conditionOperator.ToString() );
		}

		/// <summary>
		/// Returns the text of a condition operator in the preview sentence, e.g. "is greater than".
		/// </summary>
		internal static string GetOperatorPreviewText( ConditionOperator conditionOperator )
		{
			return ConditionHelperMethods.GetDisplayText( "ConditionalFormatting_PreviewOperator_", conditionOperator.ToString() ).ToLower( CultureInfo.CurrentCulture );
		}

		/// <summary>
		/// Returns the display text of a kind of condition, e.g. "Formula".
		/// </summary>
		internal static string GetConditionTypeDisplayText( ConditionType conditionType )
		{
			return ConditionHelperMethods.GetDisplayText( "ConditionalFormatting_ConditionType_", conditionType.ToString() );
		}

		/// <summary>
		/// Returns the display text of the operator that combines the conditions of a group.
		/// </summary>
		internal static string GetLogicalOperatorDisplayText( LogicalOperator logicalOperator )
		{
			return ConditionHelperMethods.GetDisplayText( "ConditionalFormatting_LogicalOperator_", logicalOperator.ToString() );
		}

		// Reads the text from the resources; a value without a resource is shown as its name in words.
		private static string GetDisplayText( string keyPrefix, string name )
		{
			string key = keyPrefix + name;
			string text = SR.GetString( key );

			if ( text != key )
				return text;

			StringBuilder sb = new StringBuilder( name.Length + 8 );
			for ( int i = 0; i < name.Length; i++ )
			{
				char c = name[i];
				if ( i > 0 && char.IsUpper( c ) )
				{
					sb.Append( ' ' );
					c = char.ToLower( c, CultureInfo.CurrentCulture );
				}

				sb.Append( c );
			}

			return sb.ToString();
		}

		#endregion // Display texts

		#region ConvertCompareValue

		/// <summary>
		/// Converts the text typed as a compare value to the data type of the column. An empty text gives null.
		/// Returns false when the text is not a value of that type.
		/// </summary>
		internal static bool TryConvertCompareValue( string text, Type dataType, out object value )
		{
			value = null;

			if ( string.IsNullOrEmpty( text ) )
				return true;

			Type type = dataType != null ? Nullable.GetUnderlyingType( dataType ) ?? dataType : null;

			if ( type == null || type == typeof( object ) || type == typeof( string ) )
			{
				value = text;
				return true;
			}

			try
			{
				if ( type.IsEnum )
					value = Enum.Parse( type, text, true );
				else if ( type == typeof( DateTime ) )
					value = DateTime.Parse( text, CultureInfo.CurrentCulture );
				else
					value = Convert.ChangeType( text, type, CultureInfo.CurrentCulture );

				return true;
			}
			catch ( FormatException )
			{
			}
			catch ( InvalidCastException )
			{
			}
			catch ( OverflowException )
			{
			}
			catch ( ArgumentException )
			{
			}

			return false;
		}

		/// <summary>
		/// Returns the text shown for a compare value.
		/// </summary>
		internal static string FormatCompareValue( object value )
		{
			if ( value == null || value is DBNull )
				return string.Empty;

			if ( value is DateTime )
			{
				DateTime date = (DateTime)value;
				return date.TimeOfDay == TimeSpan.Zero ? date.ToShortDateString() : date.ToString( CultureInfo.CurrentCulture );
			}

			IFormattable formattable = value as IFormattable;
			return formattable != null ? formattable.ToString( null, CultureInfo.CurrentCulture ) : value.ToString();
		}

		#endregion // ConvertCompareValue
	}
}
