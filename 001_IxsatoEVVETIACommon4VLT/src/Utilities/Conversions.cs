using System;

namespace Ixsato.EVVETIA.Common4VLT.Utilities
{
	/// <summary>
	/// Static helpers that turn loose values (database fields, registry strings, user input) into
	/// numbers, booleans and SQL literals without throwing on empty input.
	/// </summary>
	public class Conversions
	{
		/// <summary>
		/// Versucht, einen Wert in einen Boolwert zu konvertieren.
		/// Rückgabewert false bei folgenden Eingabewerten:
		/// Null, Zahl&lt;=0, False, N, Ne, No. Andernfalls Rückgabewert true
		/// </summary>
		/// <param name="value">Abzufragender Wert. Wenn Angabe als String erfolgt, werden Angaben
		/// ohne Berücksichtigung der Groß-/Kleinschreibung ausgewertet.</param>
		public static bool ToBool(object value)
		{
			if (value == null)
				return false;

			// Null was handled above, so ToString is safe; trimming means " yes " is matched like
			// "yes".
			string sVal = value.ToString().Trim();

			// Ermöglicht den Aufruf ToBool("")
			// um bspw. bei Datenbankfeldern mit optionalem Wert keinen Fehler zu erhalten
			if (sVal.Length == 0)
				return false;

			if (sVal.Equals("False", StringComparison.InvariantCultureIgnoreCase))
				return false;
			if (sVal.Equals("N", StringComparison.InvariantCultureIgnoreCase))
				return false;
			if (sVal.Equals("Ne", StringComparison.InvariantCultureIgnoreCase))
				return false;
			if (sVal.Equals("No", StringComparison.InvariantCultureIgnoreCase))
				return false;
			if (sVal.Equals("True", StringComparison.InvariantCultureIgnoreCase))
				return true;
			if (sVal.Equals("A", StringComparison.InvariantCultureIgnoreCase))
				return true;
			if (sVal.Equals("Ano", StringComparison.InvariantCultureIgnoreCase))
				return true;
			if (sVal.Equals("Y", StringComparison.InvariantCultureIgnoreCase))
				return true;
			if (sVal.Equals("Yes", StringComparison.InvariantCultureIgnoreCase))
				return true;
			// Test ob Wert konvertierbar
			Int32 iParsed = 0;
			// Numeric strings fall through all word checks: "5" gives true, "0" and "-3" give
			// false. Strings such as "1.5" do not parse as Int32 and end up false.
			if (Int32.TryParse(sVal, out iParsed))
			{
				// Wenn konvertierbar Zahlenwert > 0 zurückgeben
				return (iParsed > 0);
			}
			return false;
		}

		/// <summary>
		/// Wrapperfunktion für die Funktion ToLong.
		/// Liegt der ermittelte Zahlenwert außerhalb des Integerbereichs, wird eine OverflowException ausgelöst.
		/// </summary>
		/// <param name="value">Zahlenwert oder Wert welcher in Zahlenwert konvertiert werden kann</param>
		public static int ToInt(object value)
		{
			// Digits beyond the long range are not caught in ToLong, so the range check here only
			// covers values that fit into a long.
			Int64 iLongValue = Conversions.ToLong(value);
			if (iLongValue > Int32.MaxValue || iLongValue < Int32.MinValue) throw new OverflowException();
			return (int)iLongValue;
		}

		/// <summary>
		/// Ermittelt für einen Wert den Zahlenwert.
		/// Erkennbare Zeichen sind Ziffern, Minus.
		/// </summary>
		/// <param name="value">Zu wertender Wert</param>
		public static long ToLong(object value)
		{
			if (value == null)
				return 0;
			string sValue = value.ToString().Trim();
			if (string.IsNullOrEmpty(sValue))
				return 0;
			long oValueToReturn = 0L;
			// Index of the first digit to read: 1 when a leading minus was consumed, otherwise 0.
			// A lone "-" is treated as a non-digit and yields 0.
			int iLookupOrder = 0;
			bool bIsNegative = false;
			// prüfung auf minus valuerung
			if (sValue.StartsWith("-") && sValue.Length > 1)
			{
				bIsNegative = true;
				iLookupOrder = 1;
			}
			// jetzt wird Buchstabe für Buchstabe geprüft
			for (int iEachChar = iLookupOrder; iEachChar < sValue.Length; iEachChar++)
			{
				// Sobald ein Buchstabe gefunden wird, bei dem keine Zahl gefunden wird, wird abgebrochen.
				if (!Char.IsDigit(sValue, iEachChar))
					break;
				// Reads the leading digits only, so "12abc" gives 12 and "abc" gives 0. Very long
				// digit strings wrap silently because the arithmetic is unchecked.
				oValueToReturn = (oValueToReturn * 10L) + (Convert.ToInt32(sValue.Substring(iEachChar, 1)));
			}
			if (bIsNegative)
				oValueToReturn = -1 * oValueToReturn;
			return oValueToReturn;
		}

		/// <summary>
		/// Erkennbare Zeichen sind Ziffern, Komma, Punkt, Minus.
		/// </summary>
		/// <param name="value">Zu wertender Wert</param>
		public static double ToDouble(object value)
		{
			if (value == null) return 0;
			string sVal = value.ToString().Trim();
			if (string.IsNullOrEmpty(sVal)) return 0;
			bool bIsFirstSeperator = false;
			// The leading "0" keeps the string parseable when no digit follows, e.g. "-" becomes
			// "-0" and "," becomes "0" plus the decimal separator.
			string sReturn = "0"; // Begin mit gültigem Zeichen

			for (int iEachChar = 0; iEachChar < sVal.Length; iEachChar++)
			{
				bool bBreakLoop = false;
				switch (sVal.Substring(iEachChar, 1))
				{
					case "0":
					case "1":
					case "2":
					case "3":
					case "4":
					case "5":
					case "6":
					case "7":
					case "8":
					case "9":
						sReturn = sReturn + sVal.Substring(iEachChar, 1);
						break;
					case ",":
					case ".":
						// Abbruch wenn doppeltes Trennzeichen
						if (bIsFirstSeperator)
						{
							bBreakLoop = true;
							break;
						}
						else
						{
							bIsFirstSeperator = true;
							sReturn = sReturn + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
						}

						break;
					case "-":
						// - nur am Anfang zulässig
						if (iEachChar == 0)
						{
							sReturn = "-" + sReturn;
						}
						else
						{
							bBreakLoop = true;
						}
						break;
					default:
						bBreakLoop = true; // Abbruch bei Buchstaben (Abbruch For-Schleife)
						break;
				}
				if (bBreakLoop)
					break;
			}

			// Parsed with the current culture, which matches the separator inserted above.
			return Convert.ToDouble(sReturn);
		}

		/// <summary>
		/// Quelle: http://stackoverflow.com/a/374470/3566625
		/// </summary>
		/// <param name="number">die zu rundende Zahl</param>
		/// <param name="figureCount">die Anzahl der signifikanten Stellen</param>
		public static double RoundToSignificantFigures(double number, int figureCount)
		{
			if (number == 0)
			{
				return 0;
			}

			// Normalises the magnitude into the range 1..10 and counts the shifts in e. For
			// 0.004567 with 2 figures: scale 4.567, e = -3, rounds to 4.6 and returns 0.0046.
			double scale = Math.Abs(number);
			int e = 0;
			while (scale < 1)
			{
				--e;
				scale *= 10;
			}

			while (scale > 10)
			{
				++e;
				scale /= 10;
			}

			// Math.Round takes decimals after the point, so figureCount - 1 keeps figureCount
			// significant digits. figureCount below 1 makes Math.Round throw.
			scale = Math.Round(scale, figureCount - 1);   // remove "noise"
			if (number < 0)
			{
				scale = -1 * scale;
			}

			return scale * Math.Pow(10, e);
		}

		/// <summary> Methode um Werte in für die DB (SQL Server) gültige Textform zu bringen.
		/// Beispiele: Null: NULL Boolwert: 0 oder 1
		/// </summary>
		public static string ToSqlSyntax(object dataValue, bool useUnicode = true)
		{
			string resultString = string.Empty;
			string sUnicodeIdentifier = useUnicode ? "N" : "";
			if (null == dataValue)
				return "NULL";
			// Dispatches on the lower-case type name, so only these exact framework types are
			// matched; every other type goes to the default branch.
			switch (dataValue.GetType().Name.ToLower())
			{
				case "dbnull":
				case "null":
					resultString = "NULL";
					break;
				case "char":
				case "string":
					// Single quotes are doubled for SQL. CRLF is split into a concatenation with
					// CHAR(13)+CHAR(10), repeating the N prefix so every part stays Unicode.
					resultString = sUnicodeIdentifier + "'" + dataValue.ToString().Replace("'", "''").Replace("\r\n", "'+CHAR(13)+CHAR(10)+" + sUnicodeIdentifier + "'") + "'";
					break;
				case "boolean":
					resultString = ((bool)dataValue) ? "1" : "0";
					break;
				case "datetime":
					DateTime ParsedDate = (DateTime)dataValue;
					// MS SQL Minimum and Maximum for DateTime is 1753-1-1 to 9999-12-31
					// since DateTime structure is Year 1 to 9999 can raise an exception
					DateTime minDate = new DateTime(1753, 01, 01);
					// DateTime may be earlier than SQL Server's DATETIME minimum of 1753-01-01, so
					// values are clamped to keep the literal valid.
					DateTime maxDate = new DateTime(9999, 12, 31);
					if (ParsedDate < minDate)
						ParsedDate = minDate;
					else if (ParsedDate > maxDate)
						ParsedDate = maxDate;

					// Fixed invariant pattern with style 120, so the literal does not depend on
					// the client culture.
					resultString = "CONVERT (DATETIME, '" + string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm:ss.fff}", ParsedDate) + "', 120)";
					break;
				default:
					// Numbers are rendered with ToString and a decimal comma is swapped for a
					// point, e.g. 1,5 under a German culture becomes 1.5.
					resultString = dataValue.ToString().Replace(",", ".");
					break;
			}
			return resultString;
		}

		/// <summary>Funktion verschlüsselt eine übergebene Zeichenfolge.
		/// Vorgang geht in beide Richtigen (Codierung -> Decodierung)
		/// Ende des Algorhytmus Zeichen +1 und umkehrung des Strings</summary>
		/// <param name="sIn">zu verschlüsselnde Zeichenfolge</param>
		public static String StringEncode(string sIn)
		{
			String sOut = "";
			try
			{
				if (sIn == null || sIn.Length == 0) return sOut;
				//-- Zeichen wird um 1 erhöht
				foreach (char cRow in sIn.ToCharArray())
				{
					// Each character becomes its code + 1 as at least three digits, written
					// reversed, and the groups are prepended. "A" (65) becomes "660" ("066"
					// reversed). Codes of 999 or above give more than three digits and do not
					// survive a round trip.
					String sTmp = String.Format("{0:D3}", cRow + 1);
					sOut = sTmp.Substring(2, 1) + sTmp.Substring(1, 1) + sTmp.Substring(0, 1) + sOut;
				}
			}
			catch
			{
			}
			return sOut;
		}

		/// <summary>Funktion entschlüsselt eine übergebene Zeichenfolge.
		/// Vorgang geht in beide Richtigen (Codierung -> Decodierung)
		/// Ende des Algorhytmus Zeichen +1 und umkehrung des Strings</summary>
		/// <param name="sIn">zu entschlüsselnde Zeichenfolge</param>
		public static String StringDecode(string sIn)
		{
			String sOut = "";
			try
			{
				if (sIn == null || sIn.Length == 0) return sOut;
				for (int i = sIn.Length - 3; i > -1; i -= 3)
				{
					// Reads three-digit groups from the end, which undoes the prepending in
					// StringEncode. Input whose length is not a multiple of three, or non-digit
					// text, ends in the catch and returns the part decoded so far.
					String sTmp = sIn.Substring(i + 2, 1) + sIn.Substring(i + 1, 1) + sIn.Substring(i, 1);
					sOut += ((char)(Convert.ToInt32(sTmp) - 1)).ToString();
				}
			}
			catch
			{
			}
			return sOut;
		}
	}
}
