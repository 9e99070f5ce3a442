// Stand-ins for the namespaces that scripts import and never call: the standard assets'
// cross-platform input and third-person character, and the UI extensions package.
namespace UnityStandardAssets.CrossPlatformInput { }

namespace UnityStandardAssets.Characters.ThirdPerson { }

namespace UnityEngine.UI.Extensions { }
