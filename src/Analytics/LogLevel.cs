/*
 * Four logging levels with values 0 to 3, from None up to All.
 */
namespace Analytics
{
	public enum LogLevel
	{
		None,
		CriticalOnly,
		Debug,
		All
	}
}
