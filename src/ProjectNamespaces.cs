// Namespaces that the project's files import but from which nothing is used: a namespace exists
// only with a type in it, so each holds one small internal one.
namespace WebCommon { internal static class NamespaceAnchor { } }
namespace GameResource { internal static class NamespaceAnchor { } }
namespace RunMushRoom { internal static class NamespaceAnchor { } }
namespace MushRoomTable { internal static class NamespaceAnchor { } }
namespace BH.Lib { internal static class NamespaceAnchor { } }
namespace BH.DB { internal static class NamespaceAnchor { } }
namespace ZipUtils { internal static class NamespaceAnchor { } }
namespace Simple { internal static class NamespaceAnchor { } }
namespace ObjectStructs { internal static class NamespaceAnchor { } }
namespace GameDataDefine { internal static class NamespaceAnchor { } }
namespace DATABASE { internal static class NamespaceAnchor { } }
namespace BRARITIX { internal static class NamespaceAnchor { } }
namespace ixrinia.cha.nrc.protocols { internal static class NamespaceAnchor { } }
