namespace SimpleJSON
{
	/// <summary>What an absent index or key reads as: "" with no children; assigning into it attaches a new object or array to the parent.</summary>
	public class JSONLazyCreator : JSONNode
	{
		private JSONNode m_Node = null;
		private string m_Key = null;
		private JSONNode m_Created = null;
		
		public JSONLazyCreator(JSONNode aNode)
		{
			m_Node = aNode;
		}
		
		public JSONLazyCreator(JSONNode aNode, string aKey)
		{
			m_Node = aNode;
			m_Key = aKey;
		}
		
		private JSONNode Create(JSONNode aNode)
		{
			// Later assignments go into the node created by the first one.
			if (m_Created == null)
			{
				m_Created = aNode;
				m_Node.Add(m_Key, aNode);
			}
			return m_Created;
		}
		
		public override JSONNode this[int aIndex]
		{
			set { Create(new JSONArray())[aIndex] = value; }
		}
		
		public override JSONNode this[string aKey]
		{
			set { Create(new JSONClass())[aKey] = value; }
		}
	}
}
