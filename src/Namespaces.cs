// Namespaces that some scripts import but that hold nothing these scripts use.
namespace vp_nameSpaceMap
{
}

namespace Lightmap
{
}
