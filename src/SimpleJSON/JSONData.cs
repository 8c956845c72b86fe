namespace SimpleJSON
{
	/// <summary>A value node: a string, or a bare number, true, false or null literal.</summary>
	public class JSONData : JSONNode
	{
		private string m_Data;
		private bool m_Quoted;
		
		public JSONData(string aData, bool aQuoted)
		{
			m_Data = aData;
			m_Quoted = aQuoted;
		}
		
		public override string Value
		{
			get { return m_Data; }
			set { m_Data = value; }
		}
		
		public override string ToString()
		{
			return m_Quoted ? "\"" + Escape(m_Data) + "\"" : m_Data;
		}
		
		public override void Serialize (System.IO.BinaryWriter aWriter)
		{
			aWriter.Write((byte)JSONBinaryTag.Value);
			aWriter.Write(m_Data);
		}
	}
}
