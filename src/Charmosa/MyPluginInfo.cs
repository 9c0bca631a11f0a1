/*
 * Identity constants used by Plugin's attribute and its load message.
 */
namespace Charmosa;

internal static class MyPluginInfo
{
    public const string Id = "com.lanlero.Charmosa";
    public const string Name = "Charmosa";
    public const string Version = "0.1.0";
}
