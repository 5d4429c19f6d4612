// Stand-in for the Parse SDK: the scripts only import its namespace.
namespace Parse
{
	/// <summary>
	/// Empty here; the Parse SDK's ParseObject holds and saves fields.
	/// </summary>
	public class ParseObject
	{
	}
}
