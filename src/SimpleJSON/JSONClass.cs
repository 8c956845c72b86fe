/*
 * Keeps an object's entries as a list of key and value pairs, so lookup and Add scan linearly and
 * order is insertion order. Reading a missing key gives a JSONLazyCreator bound to this object and
 * key, never null. Setting through the indexer is Add. The text forms and Serialize write the
 * entries in list order, keys escaped.
 */
using System;
using System.Collections.Generic;

namespace SimpleJSON
{
	/// <summary>An object node: its entries by key, kept in insertion order.</summary>
	public class JSONClass : JSONNode
	{
		private List<KeyValuePair<string, JSONNode>> m_List = new List<KeyValuePair<string, JSONNode>>();
		
		public JSONClass() { }
		
		private int IndexOf(string aKey)
		{
			for (int i = 0; i < m_List.Count; i++)
			{
				if (m_List[i].Key == aKey)
					return i;
			}
			return -1;
		}
		
		public override JSONNode this[string aKey]
		{
			get
			{
				int i = IndexOf(aKey);
				if (i < 0)
					return new JSONLazyCreator(this, aKey);
				return m_List[i].Value;
			}
			set { Add(aKey, value); }
		}
		
		public override int Count
		{
			get { return m_List.Count; }
		}
		
		public override void Add(string aKey, JSONNode aItem)
		{
			// A known key is replaced in place.
			int i = IndexOf(aKey);
			if (i < 0)
				m_List.Add(new KeyValuePair<string, JSONNode>(aKey, aItem));
			else
				m_List[i] = new KeyValuePair<string, JSONNode>(aKey, aItem);
		}
		
		public override string ToString()
		{
			string tmp = "{ ";
			foreach (KeyValuePair<string, JSONNode> N in m_List)
			{
				// Length over 2 means an entry already follows "{ ", giving { "a":1, "b":2 }.
				if (tmp.Length > 2)
					tmp += ", ";
				tmp += "\"" + Escape(N.Key) + "\":" + N.Value.ToString();
			}
			tmp += " }";
			return tmp;
		}
		
		public override string ToString(string aPrefix)
		{
			string tmp = "{ ";
			foreach (KeyValuePair<string, JSONNode> N in m_List)
			{
				// "{ " is 2 long and each entry adds more, so the comma comes only after the
				// first.
				if (tmp.Length > 3)
					tmp += ", ";
				tmp += "\n" + aPrefix + "   ";
				tmp += "\"" + Escape(N.Key) + "\" : " + N.Value.ToString(aPrefix + "   ");
			}
			tmp += "\n" + aPrefix + "}";
			return tmp;
		}
		
		public override string ToJSON (int prefix)
		{
			// Entries are indented 2*(prefix+1) spaces, two at prefix 0, and the closing brace
			// takes the same indent.
			String s = new String(' ', (prefix+1) * 2);
			
			String tmp = "{ ";
			foreach (KeyValuePair<string, JSONNode> N in m_List)
			{
				if (tmp.Length > 3)
					tmp += ", ";
				tmp += "\n" + s;
				tmp += "\"" + Escape(N.Key) + "\": " + N.Value.ToJSON(prefix + 1);
			}
			tmp += "\n" + s + "}";
			return tmp;
		}
		
		public override void Serialize (System.IO.BinaryWriter aWriter)
		{
			aWriter.Write((byte)JSONBinaryTag.Class);
			// Binary form: the Class tag byte, the entry count, then each key and its node.
			aWriter.Write(m_List.Count);
			foreach (KeyValuePair<string, JSONNode> N in m_List)
			{
				aWriter.Write(N.Key);
				N.Value.Serialize(aWriter);
			}
		}
	}
}
