namespace GooglePlayGames {
  public class PluginVersion {
    // version for c++ backend
    public const string VersionKeyCPP = "00911";

    // version for just U5 layer
    public const string VersionKeyU5 = "00915";

    // version for C++ layer with 2.7.0.1 patch
    public const string VersionKey27Patch = "00927a";

    // jar only resolver change
    public const string VersionKeyJarResolver = "00928";

    // native CRM change
    public const string VersionKeyNativeCRM = "00930";

    // adds jni stats 
    public const string VersionKeyJNIStats = "00934";

    // version constants
    public const int VersionInt = 2356;
    /// <summary>
    /// VersionString and VersionInt describe the same release and should change together.
    /// </summary>
    public const string VersionString = "0.9.34";
    /// <summary>
    /// VersionKey names the newest key constant; repoint it when a new key is added above.
    /// </summary>
    public const string VersionKey = VersionKeyJNIStats;
    public const int MinGmsCoreVersionCode = 8487000;
    public const string PlayServicesVersionConstraint = "9+";
  }
}
