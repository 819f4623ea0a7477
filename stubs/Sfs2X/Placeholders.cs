// Replacement for the SmartFoxServer 2X C# client API: the namespaces Sfs2X.Util, Sfs2X.Logging and
// Sfs2X.Entities.Variables, which the game imports without using any of their members. Internal types
// keep them in existence without adding names that could clash with the game's own.
namespace Sfs2X.Util { internal static class Placeholder { } }
namespace Sfs2X.Logging { internal static class Placeholder { } }
namespace Sfs2X.Entities.Variables { internal static class Placeholder { } }
