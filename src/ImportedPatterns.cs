/// <summary>
/// A plain holder for an array of pattern strings, with no behaviour of its own.
/// </summary>
internal class ImportedPatterns
{
	public string[] patterns;
}
