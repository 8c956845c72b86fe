/*
 * Represents a JSON array node in the SimpleJSON tree, backed by a list of child nodes. Reading an
 * index out of range returns a JSONLazyCreator tied to this array rather than throwing. Writing
 * out of range, or writing under any string key, appends instead. The array renders as compact
 * text, indented text or JSON, and writes a tagged binary form.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace SimpleJSON
{
	public class JSONArray : JSONNode, IEnumerable
	{
		private List<JSONNode> m_List = new List<JSONNode>();
		
		public JSONArray() { }
		
		public override JSONNode this[int aIndex] 
		{ 
			get 
			{
				if (aIndex < 0 || aIndex >= m_List.Count)
				{
					return new JSONLazyCreator(this);
				}
				return m_List[aIndex]; 
			}
			set
			{
				// Example: setting index 5 on a two-element array does not pad; the value lands at
				// index 2.
				if (aIndex < 0 || aIndex >= m_List.Count)
					m_List.Add(value);
				else
					m_List[aIndex] = value; 
			}
		}
		
		/// <summary>
		/// Arrays have no keys: any string read yields a lazy placeholder, and any string write
		/// appends.
		/// </summary>
		public override JSONNode this[string aKey] 
		{ 
			get { return new JSONLazyCreator(this); }
			set { m_List.Add(value); }
		}
		
		public override int Count
		{
			get { return m_List.Count; }
		}
		
		public override void Add(string aKey, JSONNode aItem)
		{
			m_List.Add(aItem);
		}
		
		public override JSONNode Remove(int aIndex)
		{
			if (aIndex < 0 || aIndex >= m_List.Count)
				return null;
			JSONNode tmp = m_List[aIndex];
			m_List.RemoveAt(aIndex);
			return tmp;
		}
		
		public override JSONNode Remove(JSONNode aNode)
		{
			// Returns the given node even when it was not in the list.
			m_List.Remove(aNode);
			return aNode;
		}
		
		public override IEnumerable<JSONNode> Children
		{
			get
			{
				foreach(JSONNode N in m_List)
					yield return N;
			}
		}
		
		
		public IEnumerator GetEnumerator()
		{
			foreach(JSONNode N in m_List)
				yield return N;
		}
		
		public override string ToString()
		{
			string tmp = "[ ";
			foreach (JSONNode N in m_List)
			{
				// "[ " has length 2, so a separator is added only once an element has been
				// written; an empty array gives "[  ]".
				if (tmp.Length > 2)
					tmp += ", ";
				tmp += N.ToString();
			}
			tmp += " ]";
			return tmp;
		}
		
		public override string ToString(string aPrefix)
		{
			string tmp = "[ ";
			foreach (JSONNode N in m_List)
			{
				if (tmp.Length > 3)
					tmp += ", ";
				tmp += "\n" + aPrefix + "   ";
				tmp += N.ToString(aPrefix + "   ");
			}
			tmp += "\n" + aPrefix + "]";
			return tmp;
		}
		
		public override string ToJSON (int prefix)
		{
			// Indents children by (prefix+1)*2 spaces; at prefix 0 that is 2 spaces, and nested
			// arrays receive prefix+1, giving 4.
			String s = new String(' ', (prefix+1) * 2);
			
			String tmp = "[ ";
			foreach (JSONNode N in m_List)
			{
				if (tmp.Length > 3)
					tmp += ", ";
				tmp += "\n" + s;
				tmp += N.ToJSON(prefix + 1);
				
			}
			tmp += "\n" + s + "]";
			return tmp;
		}
		
		public override void Serialize (System.IO.BinaryWriter aWriter)
		{
			aWriter.Write((byte)JSONBinaryTag.Array);
			// Layout is the Array tag byte, the element count as an Int32, then each child's own
			// serialized form in order.
			aWriter.Write(m_List.Count);
			for(int i = 0; i < m_List.Count; i++)
			{
				m_List[i].Serialize(aWriter);
			}
		}
	}
}
