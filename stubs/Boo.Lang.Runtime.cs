// Stands in for Boo's runtime, which AlphaCapture names only.
namespace Boo.Lang.Runtime
{
}
