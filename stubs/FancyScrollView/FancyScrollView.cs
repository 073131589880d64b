// Stand-in for FancyScrollView: the scripts name its namespace and call nothing in it.
namespace FancyScrollView
{
}
