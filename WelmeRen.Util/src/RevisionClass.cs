/// <summary>
/// Global class to control the revision numbers.
/// Will be inserted by a post-build target in the msbuild proyect.
/// </summary>
static class RevisionClass
{
  public const string Major    = "3";
  public const string Minor    = "2";
  public const string Build    = "1";
  public const string Revision = "1393";

  /// <summary>
  /// The parts are strings, so these versions are joined at compile time: MainVersion is "3.2" and
  /// FullVersion is "3.2.1.1393".
  /// </summary>
  public const string MainVersion = Major + "." + Minor;
  public const string FullVersion = Major + "." + Minor + "." + Build + "." + Revision;
}
