/*
 * Parses JSON text with one cursor, i, passed by ref through every helper. ParseValue chooses a
 * string, object, array or bare literal from the next non-space character and calls itself for
 * each element. Strings become quoted JSONData; numbers, true, false and null keep their raw text
 * unquoted. Parse rejects anything after the value, and every error throws a plain Exception.
 */
using System;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace SimpleJSON
{
	/// <summary>Reads JSON text into nodes by recursive descent; malformed input throws.</summary>
	public static class JSON
	{
		public static JSONNode Parse(string aJSON)
		{
			int i = 0;
			JSONNode tmp = ParseValue(aJSON, ref i);
			SkipSpace(aJSON, ref i);
			// Only spaces, tabs and line breaks may follow, so "1 2" throws.
			if (i < aJSON.Length)
				throw new Exception("JSON: unexpected text after the value");
			return tmp;
		}
		
		private static void SkipSpace(string aJSON, ref int i)
		{
			while (i < aJSON.Length && " \t\r\n".IndexOf(aJSON[i]) >= 0)
				i++;
		}
		
		private static bool Accept(string aJSON, ref int i, char aChar)
		{
			SkipSpace(aJSON, ref i);
			if (i >= aJSON.Length || aJSON[i] != aChar)
				return false;
			i++;
			return true;
		}
		
		private static void Expect(string aJSON, ref int i, char aChar)
		{
			if (!Accept(aJSON, ref i, aChar))
				throw new Exception("JSON: expected '" + aChar + "'");
		}
		
		private static JSONNode ParseValue(string aJSON, ref int i)
		{
			if (Accept(aJSON, ref i, '"'))
				return new JSONData(ParseString(aJSON, ref i), true);
			bool isObject = Accept(aJSON, ref i, '{');
			if (isObject || Accept(aJSON, ref i, '['))
			{
				JSONNode tmp = isObject ? (JSONNode)new JSONClass() : new JSONArray();
				char close = isObject ? '}' : ']';
				// An empty {} or [] returns at once. A trailing comma, as in [1,], throws because
				// ParseValue then finds no token.
				if (Accept(aJSON, ref i, close))
					return tmp;
				do
				{
					string key = null;
					if (isObject)
					{
						Expect(aJSON, ref i, '"');
						key = ParseString(aJSON, ref i);
						Expect(aJSON, ref i, ':');
					}
					// Arrays pass a null key. A repeated object key keeps the later value in the
					// first one's place.
					tmp.Add(key, ParseValue(aJSON, ref i));
				}
				while (Accept(aJSON, ref i, ','));
				Expect(aJSON, ref i, close);
				return tmp;
			}
			int start = i;
			// A bare token runs up to the next structural character or white space.
			while (i < aJSON.Length && "{}[],:\" \t\r\n".IndexOf(aJSON[i]) < 0)
				i++;
			string token = aJSON.Substring(start, i - start);
			// Numbers must follow the JSON grammar: -0.5e3 passes, while 01 and .5 throw.
			if (token == "true" || token == "false" || token == "null" || Regex.IsMatch(token, @"^-?(0|[1-9][0-9]*)(\.[0-9]+)?([eE][+-]?[0-9]+)?$"))
				return new JSONData(token, false);
			if (token.Length == 0)
				token = (i < aJSON.Length) ? aJSON[i].ToString() : "end";
			throw new Exception("JSON: unexpected '" + token + "' at " + start);
		}
		
		// Reads the rest of a string whose opening quote was already consumed.
		private static string ParseString(string aJSON, ref int i)
		{
			StringBuilder tmp = new StringBuilder();
			while (true)
			{
				if (i >= aJSON.Length)
					throw new Exception("JSON: unterminated string");
				char c = aJSON[i++];
				if (c == '"')
					return tmp.ToString();
				if (c == '\\')
				{
					// A backslash at the very end becomes a space, which the default case rejects.
					c = (i < aJSON.Length) ? aJSON[i++] : ' ';
					switch (c)
					{
						case '"': case '\\': case '/': break;
						case 'b': c = '\b'; break;
						case 'f': c = '\f'; break;
						case 'n': c = '\n'; break;
						case 'r': c = '\r'; break;
						case 't': c = '\t'; break;
						case 'u':
							int code;
							if (i + 4 > aJSON.Length || !int.TryParse(aJSON.Substring(i, 4), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out code))
								throw new Exception("JSON: bad \\u escape");
							c = (char)code;
							i += 4;
							break;
						default:
							throw new Exception("JSON: bad escape");
					}
				}
				tmp.Append(c);
			}
		}
	}
}
