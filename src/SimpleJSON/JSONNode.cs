/*
 * Gives the do-nothing defaults that subclasses override: indexers read null and ignore writes,
 * Value is empty, there are no children, and each text form falls back to ToString. The string
 * conversion reads Value and keeps null as null. Escape writes the JSON escapes the subclasses use
 * in their output.
 */
using System.Collections.Generic;
using System.Text;

namespace SimpleJSON
{
	/// <summary>Base of every JSON node; the defaults describe a node with no children and an empty value.</summary>
	public class JSONNode
	{
		public virtual JSONNode this[int aIndex]
		{
			get { return null; }
			set { }
		}
		
		public virtual JSONNode this[string aKey]
		{
			get { return null; }
			set { }
		}
		
		public virtual string Value
		{
			get { return ""; }
			set { }
		}
		
		public virtual int Count
		{
			get { return 0; }
		}
		
		public virtual void Add(string aKey, JSONNode aItem) { }
		
		public virtual JSONNode Remove(int aIndex)
		{
			return null;
		}
		
		public virtual JSONNode Remove(JSONNode aNode)
		{
			return aNode;
		}
		
		public virtual IEnumerable<JSONNode> Children
		{
			get { yield break; }
		}
		
		public override string ToString()
		{
			return "";
		}
		
		public virtual string ToString(string aPrefix)
		{
			return ToString();
		}
		
		public virtual string ToJSON (int prefix)
		{
			return ToString();
		}
		
		public virtual void Serialize (System.IO.BinaryWriter aWriter) { }
		
		public static implicit operator string(JSONNode aNode)
		{
			return (aNode == null) ? null : aNode.Value;
		}
		
		protected static string Escape(string aText)
		{
			StringBuilder tmp = new StringBuilder();
			// A null text escapes as empty.
			foreach (char c in aText ?? "")
			{
				switch (c)
				{
					case '"': tmp.Append("\\\""); break;
					case '\\': tmp.Append("\\\\"); break;
					case '\n': tmp.Append("\\n"); break;
					case '\r': tmp.Append("\\r"); break;
					case '\t': tmp.Append("\\t"); break;
					case '\b': tmp.Append("\\b"); break;
					case '\f': tmp.Append("\\f"); break;
					default:
						if (c < ' ')
							tmp.Append("\\u" + ((int)c).ToString("x4"));
						else
							tmp.Append(c);
						break;
				}
			}
			return tmp.ToString();
		}
	}
}
