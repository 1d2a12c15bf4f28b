// Stand-in for Unity's purchasing package (UnityEngine.Purchasing): DDEmptyIAP only names the
// namespace and calls nothing in it.
namespace UnityEngine.Purchasing
{
}
