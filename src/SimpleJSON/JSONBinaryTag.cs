namespace SimpleJSON
{
	/// <summary>The leading byte that marks each node's kind in the binary form.</summary>
	public enum JSONBinaryTag
	{
		Array = 1,
		Class = 2,
		Value = 3
	}
}
